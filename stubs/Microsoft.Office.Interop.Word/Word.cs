// Stand-in for Microsoft Word driven through Microsoft.Office.Interop.Word (a host program that can't run here):
// only the members vote_word_h5 calls. Open reads a .docx as Word would and fails as Word does when the file is missing;
// SaveAs writes the document's paragraphs as a plain HTML file at the given path.
using System.IO;
using System.IO.Compression;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace Microsoft.Office.Interop.Word
{
    public enum WdSaveFormat { wdFormatFilteredHTML = 10 }

    public class ApplicationClass
    {
        public Documents Documents = new Documents();
        public void Quit() { }
    }

    public class Documents
    {
        public Document Open(object FileName, object ConfirmConversions, object ReadOnly)
        {
            string path = (string)FileName;
            if (!File.Exists(path)) throw new COMException("找不到文件：" + path, unchecked((int)0x800A1436));
            return new Document(path);
        }
    }

    public class Comments { }

    public class Document
    {
        public Comments Comments = new Comments();
        readonly string path;

        internal Document(string path) { this.path = path; }

        public void SaveAs(object FileName, object FileFormat)
        {
            StringBuilder html = new StringBuilder("<html><head><meta charset=\"utf-8\" /><title>")
                .Append(System.Net.WebUtility.HtmlEncode(Path.GetFileNameWithoutExtension(path))).Append("</title></head><body>\n");
            using (ZipArchive zip = ZipFile.OpenRead(path))
            using (StreamReader r = new StreamReader(zip.GetEntry("word/document.xml").Open()))
                foreach (Match p in Regex.Matches(r.ReadToEnd(), "<w:p[ >].*?</w:p>"))
                {
                    StringBuilder text = new StringBuilder();
                    foreach (Match t in Regex.Matches(p.Value, "<w:t(?: [^>]*)?>([^<]*)</w:t>")) text.Append(t.Groups[1].Value);
                    html.Append("<p>").Append(text).Append("</p>\n");
                }
            File.WriteAllText((string)FileName, html.Append("</body></html>").ToString());
        }

        public void Close() { }
    }
}
