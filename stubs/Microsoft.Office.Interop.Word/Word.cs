//Microsoft Word(宿主程序,此处无法运行)的替代品,原经Microsoft.Office.Interop.Word调用
//只含vote_word_h5调用的成员。Open像Word一样读.docx,文件不存在时像Word一样报错;
//SaveAs把文档各段落写成简单的HTML文件,存到指定路径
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
        /// <summary>
        /// Quit does nothing in this stub, whereas Word's Quit closes the Word application.
        /// </summary>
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

        /// <summary>
        /// FileFormat is ignored in this stub, so the output is always this plain paragraph HTML,
        /// whereas Word writes the format it is given.
        /// </summary>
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
