/*
 * Runs the phone document pages through Browser as a publisher, checking HTML, tDocList rows and
 * the files the site then serves. SignIn creates a building with its own code plus a power-2
 * manager, checks that menu class 11 links to the upload page, and opens that page. AddDoc inserts
 * draft documents directly. Doc reads one column or SQL expression from the building's newest
 * document. Served fetches bytes from the site root, and JpegSize reads a JPEG's width and height
 * from them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace WebVote.Tests
{
    // Managers publish and edit their building's documents from the phone (MobileVote/doc_*_h5).
    public class MobileDocPublishTests
    {
        // A 4x4 picture, as the phone's camera script posts it.
        const string Photo = "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAIAAAAmkwkpAAAAEElEQVR4nGM4IScHRwzEcQCxYxBBO0tjggAAAABJRU5ErkJggg==";
        /// <summary>
        /// Matched against the per-day folder in attachment paths.
        /// </summary>
        static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");

        // A publisher (power 2) of a building of his own signs in on the phone and opens 发布文件 from the menu.
        static Browser SignIn(string code)
        {
            string building = "文档小区" + code;
            Sql.Run("INSERT INTO tBuilding(tCode,tName,tClass) VALUES(@c,@b,'最新信息')", "@c", code, "@b", building);
            // For code "661" the mobile number is "1370000661" and the password 'pw'.
            Sql.Run("INSERT INTO tOwner(tName,tMobile,tPassword,tBuildingCode,tBuilding,tKind,nUserPower,bManager) VALUES(CONCAT('管理员',@c),"
                + "CONCAT('1370000',@c),'pw',@c,@b,'业主',2,-1)", "@c", code, "@b", building);
            Browser b = Browser.MobileSignIn(code, "1370000" + code);
            // A successful phone sign-in lands on vote_main_h5.
            Assert.EndsWith("/MobileVote/vote_main_h5.aspx", b.Url.AbsolutePath);
            // Get returns the page HTML, which is checked for the upload link.
            Assert.Contains("href=\"doc_upload_h5.aspx\"", b.Get("/MobileVote/vote_index_h5.aspx?class=11"));
            b.Get("/MobileVote/doc_upload_h5.aspx");
            return b;
        }

        static string AddDoc(string code, string name, string path)
        {
            // Draft row ('草稿', code '01') with bDisp -1 and the other flags 0. The deadline
            // 2030-01-31 is what the edit test expects to survive saving.
            Sql.Run("INSERT INTO tDocList(iNo,tFileName,tFilePath,tClass,tStatus,tStatusCode,bDisp,bVote,bManager,bWuYe,dIssueDate,dDeadLine,tBuildingCode,tBuilding)"
                + " VALUES(7,@name,@path,'通知公告','草稿','01',-1,0,0,0,'2020-05-06','2030-01-31',@c,CONCAT('文档小区',@c))", "@name", name, "@path", path, "@c", code);
            return Doc(code, "iId");
        }

        // The bytes nginx serves at a site path; the width and height when it is a JPEG.
        static byte[] Served(string path)
        {
            // A path beginning with "/" replaces any path in Root, so the file is read from the
            // site root.
            return new HttpClient().GetByteArrayAsync(new Uri(new Uri(Browser.Root), path)).Result;
        }

        static int[] JpegSize(byte[] jpg)
        {
            // Walks JPEG segments from after the start marker to the first SOF0 or SOF2 frame.
            // Each step skips 2 bytes plus the segment's big-endian length.
            int i = 2;
            while (jpg[i + 1] != 0xC0 && jpg[i + 1] != 0xC2) i += 2 + (jpg[i + 2] << 8 | jpg[i + 3]);
            // Width comes from bytes i+7..i+8 and height from i+5..i+6, returned in that order.
            return new[] { jpg[i + 7] << 8 | jpg[i + 8], jpg[i + 5] << 8 | jpg[i + 6] };
        }

        // The value a browser sends for a ticked check box.
        static string Checkbox(Browser b, string name)
        {
            // The name is escaped because it holds '$'. The value attribute must follow the name
            // directly. With no match the result is an empty string.
            return Regex.Match(b.Html, "name=\"" + Regex.Escape(name) + "\" value=\"([^\"]*)\"").Groups[1].Value;
        }

        static string Doc(string code, string column)
        {
            // column is pasted into the SQL text, so callers can pass expressions such as
            // CONCAT_WS(...). Only the row with the highest iId is read.
            return Convert.ToString(Sql.Run("SELECT " + column + " FROM tDocList WHERE tBuildingCode=@c ORDER BY iId DESC LIMIT 1", "@c", code));
        }

        [Fact]
        public void PublishesAFileAndAPdfFromTheDocumentList()
        {
            Browser b = SignIn("661");
            Assert.Contains("文档小区661", b.Html);
            b.Post(new Dictionary<string, string>(), "btnSelect");
            // A .txt upload is refused, and no row is created under its name.
            b.PostFile("btnUpload", "f", "会议记录.txt", Encoding.ASCII.GetBytes("text file"));
            Assert.Contains("不能上传该类型文件", b.Html);
            Assert.Equal("0", Sql.Run("SELECT COUNT(*) FROM tDocList WHERE tFileName='会议记录'").ToString());
            b.PostFile("btnUpload", "f", "会议纪要.docx", Encoding.ASCII.GetBytes("word file"));
            Assert.Contains("会议纪要", b.Html);
            Assert.Equal("doc/文档小区661/会议纪要.docx", Doc("661", "tFilePath"));
            Assert.Equal("word file", Encoding.ASCII.GetString(Served("/doc/文档小区661/会议纪要.docx")));

            // btnPdfUpload switches to the PDF page. After a successful upload it returns to the
            // document list.
            b.Post(new Dictionary<string, string>(), "btnPdfUpload");
            Assert.EndsWith("/MobileVote/doc_upload_pdf_h5.aspx", b.Url.AbsolutePath);
            b.Post(new Dictionary<string, string>(), "btnSelect");
            b.PostFile("btnUpload", "f", "管理规约.txt", Encoding.ASCII.GetBytes("text file"));
            Assert.Contains("不能上传该类型文件", b.Html);
            Assert.Equal("0", Sql.Run("SELECT COUNT(*) FROM tDocList WHERE tFileName='管理规约'").ToString());
            b.PostFile("btnUpload", "f", "管理规约.pdf", Encoding.ASCII.GetBytes("%PDF-1.4"));
            Assert.EndsWith("/MobileVote/doc_upload_h5.aspx", b.Url.AbsolutePath);
            Assert.Contains("管理规约", b.Html);
            Assert.Equal("%PDF-1.4", Encoding.ASCII.GetString(Served("/doc/文档小区661/管理规约.pdf")));
        }

        [Fact]
        public void APhotoBecomesANewImageDocument()
        {
            Browser b = SignIn("663");
            // btnOK on the upload page opens the photo page.
            b.Post(new Dictionary<string, string>(), "btnOK");
            Assert.EndsWith("/MobileVote/doc_upload_pic_h5.aspx", b.Url.AbsolutePath);
            b.Post(new Dictionary<string, string> { { "img", Photo } }, null);
            string path = Doc("663", "tFilePath");
            // A photo document is named Doc_img plus 14 digits, as a .jpg in the building's
            // folder.
            Assert.Matches("^doc/文档小区663/Doc_img[0-9]{14}\\.jpg$", path);
            Assert.Equal(new[] { 4, 4 }, JpegSize(Served("/" + path)));
            b.Post(new Dictionary<string, string> { { "img", "data:image/png;base64,AAAA" } }, null);
            Assert.Contains("无法保存", b.Html);
        }

        [Fact]
        public void RenamingAPhotoDocumentCopiesItsPicture()
        {
            Browser b = SignIn("664");
            Assert.Contains("href=\"doc_upload_pic_h5.aspx\"", b.Get("/MobileVote/vote_index_h5.aspx?class=12"));
            b.Get("/MobileVote/doc_upload_pic_h5.aspx");
            b.Post(new Dictionary<string, string> { { "img", Photo } }, null);
            string id = Doc("664", "iId");
            b.Get("/MobileVote/doc_edit_h5.aspx?id=" + id);
            // Ticks make the name new on each run.
            string name = "大门照片" + DateTime.Now.Ticks;
            b.Post(new Dictionary<string, string> { { "txtFileName", name } }, "btnSave");
            Assert.EndsWith("/MobileVote/doc_upload_h5.aspx", b.Url.AbsolutePath);
            // Renaming moves the path to the new name with .jpg kept, and the picture is served
            // there at full 4x4 size.
            Assert.Equal("doc/文档小区664/" + name + ".jpg", Doc("664", "tFilePath"));
            Assert.Equal(new[] { 4, 4 }, JpegSize(Served("/doc/文档小区664/" + name + ".jpg")));
        }

        [Fact]
        public void EditsTheFieldsWithTheCalendarAndKeepsTheDeadline()
        {
            Browser b = SignIn("665");
            string id = AddDoc("665", "年度报告", "doc/文档小区665/年度报告.pdf");
            b.Get("/MobileVote/doc_edit_h5.aspx?id=" + id);
            Assert.Contains("年度报告", b.Html);
            b.Post(new Dictionary<string, string>(), "btnIssueDateSelect");
            DateTime first = new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1);
            // The calendar's postback argument is the day count from the DateTime base shown here,
            // as the ASP.NET Calendar control posts it. It picks the first of the current month.
            b.Post(new Dictionary<string, string> { { "__EVENTTARGET", "calIssueDate" }, { "__EVENTARGUMENT", (first - new DateTime(2000, 1, 1)).Days.ToString() } }, null);
            // ddlStatus "02" is stored as 发布 with code 02, ddlDisp "2" as bDisp 0, and each "1" as
            // -1. The deadline isn't posted yet must stay 2030-01-31.
            b.Post(new Dictionary<string, string> { { "ddlClass", "业委会文件" }, { "ddlStatus", "02" }, { "ddlDisp", "2" }, { "ddlVote", "1" }, { "ddlManager", "1" }, { "ddlWuYe", "1" } }, "btnSave");
            Assert.EndsWith("/MobileVote/doc_upload_h5.aspx", b.Url.AbsolutePath);
            Assert.Equal("业委会文件|发布|02|0|-1|-1|-1|" + first.ToString("yyyy-MM-dd") + "|2030-01-31",
                Doc("665", "CONCAT_WS('|',tClass,tStatus,tStatusCode,bDisp,bVote,bManager,bWuYe,DATE(dIssueDate),DATE(dDeadLine))"));
        }

        [Fact]
        public void DeletesAPhotoAndAPdfAttachmentAndOpensTheViewer()
        {
            Browser b = SignIn("666");
            string id = AddDoc("666", "维修方案", "doc/文档小区666/维修方案.pdf");
            // The C# "\\\\" becomes "\\" in the SQL literal, so the stored path has single
            // backslashes. The edit page shows it with slashes under /doc/DocPic/ on an absolute
            // file-host URL.
            Sql.Run("INSERT INTO tDocPicList(iDocId,tPicPath,dUpdtDate,tUpdtOper) VALUES(@id,'../DocPic\\\\2020-01-01\\\\x.jpg',NOW(),'管理员666')", "@id", id);
            Sql.Run("INSERT INTO tDocPdfList(iDocId,tFilePath,dUpdtDate,tUpdtOper) VALUES(@id,'doc/文档小区666/附件甲.pdf',NOW(),'管理员666')", "@id", id);
            b.Get("/MobileVote/doc_edit_h5.aspx?id=" + id);
            Assert.Contains("http://files.example/doc/DocPic/2020-01-01/x.jpg", b.Html);
            Assert.Contains("附件甲", b.Html);
            // Sends the checkbox's own value as a ticked box would, then deletes. The second post
            // does the same for the PDF attachment.
            b.Post(new Dictionary<string, string> { { "lstPic$0", Checkbox(b, "lstPic$0") } }, "btnDelete");
            Assert.Equal("0", Sql.Run("SELECT COUNT(*) FROM tDocPicList WHERE iDocId=@id", "@id", id).ToString());
            b.Post(new Dictionary<string, string> { { "lstPdf$0", Checkbox(b, "lstPdf$0") } }, "btnDeletePdf");
            Assert.Equal("0", Sql.Run("SELECT COUNT(*) FROM tDocPdfList WHERE iDocId=@id", "@id", id).ToString());
            Assert.DoesNotContain("附件甲", b.Html);
            b.Post(new Dictionary<string, string>(), "btnDisp");
            // Trim and removing "%20" let the viewer's redirect carry spaces around the id and
            // still match.
            Assert.Equal("/MobileVote/vote_pdf_h5.aspx?id=" + id, b.Url.PathAndQuery.Trim().Replace("%20", ""));
        }

        [Fact]
        public void APhotoAndItsHalfSizeCopyAreAttached()
        {
            Browser b = SignIn("667");
            string id = AddDoc("667", "绿化照片", "doc/文档小区667/绿化照片.pdf");
            b.Get("/MobileVote/doc_edit_h5.aspx?id=" + id);
            b.Post(new Dictionary<string, string>(), "btnOK");
            Assert.EndsWith("/MobileVote/doc_pic_h5.aspx", b.Url.AbsolutePath);
            b.Post(new Dictionary<string, string> { { "img", Photo } }, null);
            string pic = Sql.Run("SELECT tPicPath FROM tDocPicList WHERE iDocId=@id", "@id", id).ToString();
            Assert.Matches("^\\.\\./DocPic\\\\" + Today + "\\\\" + id + "_img[0-9]{14}\\.jpg$", pic);
            b.Post(new Dictionary<string, string> { { "img", "data:image/png;base64,AAAA" } }, null);
            Assert.Contains("无法保存", b.Html);
            // The file name is what follows the last backslash. Its half-size copy is served under
            // /DocPic/small/<day>/ with "small" before .jpg, and must be 2x2.
            string file = pic.Substring(pic.LastIndexOf('\\') + 1);
            Assert.Equal(new[] { 2, 2 }, JpegSize(Served("/DocPic/small/" + Today + "/" + file.Replace(".jpg", "small.jpg"))));
            // Opened without an id, the edit page is expected to show the same document.
            b.Get("/MobileVote/doc_edit_h5.aspx");
            string link = Regex.Match(b.Html, "<img src='http://files.example(/doc/DocPic/[^']*)'").Groups[1].Value;
            Assert.Equal("/doc/DocPic/" + Today + "/" + file, link);
            // The full picture behind the page's img link is the 4x4 original.
            Assert.Equal(new[] { 4, 4 }, JpegSize(Served(link)));
        }

        [Fact]
        public void APdfAttachmentUpTo1MBIsAttachedAndOthersAreRefused()
        {
            Browser b = SignIn("668");
            string id = AddDoc("668", "业主大会", "doc/文档小区668/业主大会.pdf");
            b.Get("/MobileVote/doc_edit_h5.aspx?id=" + id);
            b.Post(new Dictionary<string, string>(), "btnPdfUpload");
            Assert.EndsWith("/MobileVote/doc_pdf_upload_h5.aspx", b.Url.AbsolutePath);
            b.Post(new Dictionary<string, string>(), "btnSelect");
            b.PostFile("btnUpload", "f", "大会.txt", Encoding.ASCII.GetBytes("text"));
            Assert.Contains("不能上传该类型文件", b.Html);
            // 1100 KB of zeros is over the 1024KB limit, so it is refused, and no attachment row
            // is made by either failed upload.
            b.PostFile("btnUpload", "f", "大会.pdf", new byte[1100 * 1024]);
            Assert.Contains("上传的文件大于最大限制：1024KB", b.Html);
            Assert.Equal("0", Sql.Run("SELECT COUNT(*) FROM tDocPdfList WHERE iDocId=@id", "@id", id).ToString());
            b.PostFile("btnUpload", "f", "大会签到.pdf", Encoding.ASCII.GetBytes("%PDF-1.5"));
            // An accepted PDF attachment returns to the edit page and is stored under the
            // building's doc folder.
            Assert.EndsWith("/MobileVote/doc_edit_h5.aspx", b.Url.AbsolutePath);
            Assert.Contains("大会签到", b.Html);
            Assert.Equal("doc/文档小区668/大会签到.pdf", Sql.Run("SELECT tFilePath FROM tDocPdfList WHERE iDocId=@id", "@id", id).ToString());
            Assert.Equal("%PDF-1.5", Encoding.ASCII.GetString(Served("/doc/文档小区668/大会签到.pdf")));
        }
    }
}
