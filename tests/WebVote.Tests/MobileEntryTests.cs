/*
 * Drives the owners' mobile pages end to end through the Browser and Sql helpers: each test seeds
 * its own building, owners and documents under a distinct code (M1, M2 and so on), then signs in
 * and follows the page flow. Sign-in state comes from the VoteOwnerCook cookie and the session, so
 * most tests call Browser.MobileSignIn before opening a page. Some tests first open the menu or
 * bulletin list, as an owner would, before opening a document page. Document tests also write
 * files under the site's source folder and read back what the pages produce.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using Xunit;

namespace WebVote.Tests
{
    // Owners on the phone (MobileVote): entry, sign-in, menus, bulletins, owners, questionnaires and reading documents.
    public class MobileEntryTests
    {
        // A building of the test's own (code c) with its name 手机<c>.
        static void AddBuilding(string code)
        {
            // Deleting the code's row first lets a test be rerun against the same database without
            // leaving a duplicate building.
            Sql.Run("DELETE FROM tBuilding WHERE tCode=@c", "@c", code);
            // Every text column is built from the code, so the pages can be checked for it; for
            // code M3 the two phone columns become 021-M31 and 021-M32, which the tel: links in
            // the main-page test expect.
            Sql.Run("INSERT INTO tBuilding(tCode,tName,tTitle,tAddress,tTelephone,tYWHPhone) VALUES(@c,CONCAT('手机',@c),"
                + "CONCAT('手机',@c,'业主之家'),CONCAT('和平路',@c,'号'),CONCAT('021-',@c,'1'),CONCAT('021-',@c,'2'))", "@c", code);
        }

        // An owner of the building; returns his id.
        static string AddOwner(string code, string mobile, string kind, int power, int manager, string unit = "1-101", string relation = "")
        {
            // The mobile is the key: removing any earlier owner with it keeps reruns from
            // duplicating him, and the SELECT below can then find exactly the new row. The owner's
            // name is 户 followed by the mobile and the password is always pw.
            Sql.Run("DELETE FROM tOwner WHERE tMobile=@mobile", "@mobile", mobile);
            Sql.Run("INSERT INTO tOwner(tName,tMobile,tPassword,tBuildingCode,tBuilding,tKind,nUserPower,bManager,tUnitNo,tRelation) VALUES(CONCAT('户',@mobile),"
                + "@mobile,'pw',@c,CONCAT('手机',@c),@kind,@power,@manager,@unit,@relation)",
                "@mobile", mobile, "@c", code, "@kind", kind, "@power", power, "@manager", manager, "@unit", unit, "@relation", relation);
            // Returns the new iId as text, ready to be appended to query strings and posted as
            // form values.
            return Sql.Run("SELECT iId FROM tOwner WHERE tMobile=@mobile", "@mobile", mobile).ToString();
        }

        /// <summary>
        /// Posting name.x and name.y is how an ASP.NET ImageButton click arrives at the server; the
        /// coordinate values themselves do not matter.
        /// </summary>
        static void Click(Browser b, string imageButton)
        {
            b.Post(new Dictionary<string, string> { { imageButton + ".x", "3" }, { imageButton + ".y", "4" } }, null);
        }

        /// <summary>
        /// Adds a displayed document (bDisp -1) of the building under class docClass; the issue day
        /// is formed from no, so no is kept to one digit.
        /// </summary>
        static string AddDoc(string code, int no, string name, string path, string docClass)
        {
            // Earlier runs' rows are not deleted here, so the same file name can appear more than
            // once.
            Sql.Run("INSERT INTO tDocList(iNo,tFileName,tFilePath,tClass,bDisp,dIssueDate,tBuildingCode,tBuilding) VALUES(@no,"
                + "@name,@path,@class,-1,CONCAT('2026-01-0',@no),@c,CONCAT('手机',@c))", "@no", no, "@name", name, "@path", path, "@class", docClass, "@c", code);
            // MAX picks the row just inserted when older rows with the same file name remain from
            // earlier runs.
            return Sql.Run("SELECT MAX(iId) FROM tDocList WHERE tFileName=@name", "@name", name).ToString();
        }

        [Fact]
        public void EntryShowsTheBuildingAndSendsOwnersOn()
        {
            AddBuilding("M1");
            string id = AddOwner("M1", "13500000001", "业主", 1, 0);
            Browser b = new Browser();
            // The entry page takes the building from the code parameter alone and shows its name
            // and address before anyone signs in.
            b.Get("/MobileVote/vote_home_h5.aspx?code=M1");
            Assert.Contains("手机M1", b.Html);
            Assert.Contains("和平路M1号", b.Html);
            // Without a signed-in owner, the enter button leads to the sign-in page.
            Click(b, "ImageButton1");
            Assert.EndsWith("/MobileVote/vote_login_h5.aspx", b.Url.AbsolutePath);
            // the phone's remembered owner enters only once he has signed in
            b.Get("/MobileVote/vote_home_h5.aspx?code=M1");
            // Posting an owner id in txtOwnerId is not enough to enter; the page still sends the
            // visitor to sign in.
            b.Post(new Dictionary<string, string> { { "ImageButton1.x", "1" }, { "ImageButton1.y", "1" }, { "txtOwnerId", id } }, null);
            Assert.EndsWith("/MobileVote/vote_login_h5.aspx", b.Url.AbsolutePath);
            b = Browser.MobileSignIn("M1", "13500000001");
            b.Get("/MobileVote/vote_home_h5.aspx?code=M1");
            // After a real sign-in, the same post reaches the main page, which carries the
            // building code in its address and shows the building's title.
            b.Post(new Dictionary<string, string> { { "ImageButton1.x", "1" }, { "ImageButton1.y", "1" }, { "txtOwnerId", id } }, null);
            Assert.Equal("/MobileVote/vote_main_h5.aspx?code=M1", b.Url.PathAndQuery);
            Assert.Contains("手机M1业主之家", b.Html);
            b.Get("/MobileVote/vote_home_h5.aspx?code=M1");
            // btnLogin always leads to the sign-in page, even for an owner who is already signed
            // in.
            b.Post(new Dictionary<string, string>(), "btnLogin");
            Assert.EndsWith("/MobileVote/vote_login_h5.aspx", b.Url.AbsolutePath);
            // the main page, first visited with nothing, asks for sign-in
            b = new Browser();
            // Without a code or a session, the main page falls back to the sign-in page instead of
            // failing.
            b.Get("/MobileVote/vote_main_h5.aspx");
            Assert.EndsWith("/MobileVote/vote_login_h5.aspx", b.Url.AbsolutePath);
        }

        [Fact]
        public void SignInSetsTheOvernightCookieAndAWrongPasswordIsRefused()
        {
            AddBuilding("M2");
            string id = AddOwner("M2", "13500000002", "业主", 1, 0);
            // A wrong password stays on the sign-in page and reports 登录失败.
            Assert.Contains("登录失败", Browser.MobileSignIn("M2", "13500000002", "bad").Html);

            // Redirects are switched off so the Location header and the cookie set by the sign-in
            // response can be read directly.
            HttpClientHandler handler = new HttpClientHandler { CookieContainer = new CookieContainer(), AllowAutoRedirect = false };
            HttpClient c = new HttpClient(handler);
            Uri login = new Uri(new Uri(Browser.Root), "/MobileVote/vote_login_h5.aspx?code=M2");
            Dictionary<string, string> form = new Dictionary<string, string> { { "txtMobile", "13500000002" }, { "txtPassword", "pw" }, { "btnLogin", "登录" } };
            // The hidden ASP.NET fields, whose names begin with two underscores (view state and
            // event validation), are copied from the page so the post is accepted as a postback;
            // their values are HTML-decoded because the page encodes them.
            foreach (Match m in Regex.Matches(c.GetStringAsync(login).Result, "name=\"(__\\w+)\" id=\"\\w+\" value=\"([^\"]*)\""))
                form[m.Groups[1].Value] = WebUtility.HtmlDecode(m.Groups[2].Value);
            HttpResponseMessage r = c.PostAsync(login, new FormUrlEncodedContent(form)).Result;
            Assert.Equal("/MobileVote/vote_main_h5.aspx?code=M2", r.Headers.Location.OriginalString);
            Cookie cookie = handler.CookieContainer.GetCookies(login)["VoteOwnerCook"];
            Assert.StartsWith("Ownerid=", cookie.Value);
            // The cookie must outlive the browser session: its expiry lies more than 20 hours
            // ahead.
            Assert.True(cookie.Expires > DateTime.Now.AddHours(20));

            // the cookie alone, in a new session, opens the main page; a cookie that only names the owner does not
            foreach (string value in new[] { cookie.Value, "Ownerid=" + id })
            {
                // UseCookies is false, so the Cookie header set by hand is the only cookie sent
                // and no session from earlier requests is carried over.
                HttpClient next = new HttpClient(new HttpClientHandler { UseCookies = false });
                HttpRequestMessage get = new HttpRequestMessage(HttpMethod.Get, new Uri(new Uri(Browser.Root), "/MobileVote/vote_main_h5.aspx?code=M2"));
                get.Headers.Add("Cookie", "VoteOwnerCook=" + value);
                HttpResponseMessage page = next.SendAsync(get).Result;
                // Assert.Equal on two booleans checks both directions: the issued cookie value
                // must show the main page, and the hand-built Ownerid=<id> value must not.
                Assert.Equal(value == cookie.Value, page.Content.ReadAsStringAsync().Result.Contains("手机M2业主之家"));
            }

            // a signed-in owner's pages stay his own whatever id their address names
            string other = AddOwner("M2", "13500000022", "业主", 1, 0);
            Browser b = Browser.MobileSignIn("M2", "13500000002");
            b.Get("/MobileVote/vote_main_h5.aspx?code=M2&id=" + other);
            // The id in the address is ignored; the index page shows the signed-in owner's name
            // and not the other owner's.
            b.Get("/MobileVote/vote_index_h5.aspx?class=11&id=" + other);
            Assert.Contains("户13500000002", b.Html);
            Assert.DoesNotContain("户13500000022", b.Html);
        }

        // The menu entries (TreeView values) a tile of the main page opens.
        static string Menu(Browser b, string tile)
        {
            // Always opens building M3's main page, so this helper only serves the menu test,
            // which seeds M3.
            b.Get("/MobileVote/vote_main_h5.aspx?code=M3");
            Click(b, tile);
            Assert.EndsWith("/MobileVote/vote_index_h5.aspx", b.Url.AbsolutePath);
            // Menu entries are rendered as elements with a four-digit id directly followed by an
            // image, so the regex collects those ids in page order; for the owner's first tile the
            // result is 0101,0102,0103,0104.
            return string.Join(",", Regex.Matches(b.Html, "id=\"(\\d{4})\"><img").Cast<Match>().Select(m => m.Groups[1].Value));
        }

        [Fact]
        public void MainPageTilesOpenTheMenusTheOwnersRightsAllow()
        {
            AddBuilding("M3");
            // Three rights levels: a manager (power 2, bManager -1), a plain owner (power 1) and a
            // staff member of kind 物业 with power 0.
            AddOwner("M3", "13500000031", "业主", 2, -1);
            AddOwner("M3", "13500000032", "业主", 1, 0);
            AddOwner("M3", "13500000033", "物业", 0, 0);
            Browser manager = Browser.MobileSignIn("M3", "13500000031");
            // The two phone links come from tTelephone and tYWHPhone as built by AddBuilding.
            Assert.Contains("href=\"tel:021-M31\"", manager.Html);
            Assert.Contains("href=\"tel:021-M32\"", manager.Html);
            // Only the manager's main page offers the fourth tile, ImageButton22.
            Assert.Contains("ImageButton22", manager.Html);
            Assert.Equal("0101,0102,0103,0104,0110,0199", Menu(manager, "ImageButton11"));
            Assert.Equal("0205,0210,0220,0225,0230,0990,0330", Menu(manager, "ImageButton12"));
            Assert.Equal("0310,0320", Menu(manager, "ImageButton21"));
            Assert.Equal("0410,0420,0430,0440,0450,0460", Menu(manager, "ImageButton22"));

            Browser owner = Browser.MobileSignIn("M3", "13500000032");
            // The plain owner sees a subset of the manager's entries: the first tile loses 0110
            // and 0199.
            Assert.Equal("0101,0102,0103,0104", Menu(owner, "ImageButton11"));
            // For the plain owner the second tile drops most management entries and gains 0320,
            // which for the manager sits under ImageButton21.
            Assert.Equal("0225,0230,0320", Menu(owner, "ImageButton12"));

            Browser staff = Browser.MobileSignIn("M3", "13500000033");
            Assert.DoesNotContain("ImageButton22", staff.Html);
            // Staff get a different second-tile list from both owners: 0210 and 0220 without 0205,
            // 0330 or 0320.
            Assert.Equal("0210,0220,0225,0230,0990", Menu(staff, "ImageButton12"));
            Assert.Equal("0320", Menu(staff, "ImageButton21"));

            staff.Get("/MobileVote/vote_building_h5.aspx");
            staff.Post(new Dictionary<string, string>(), "btnReturn");
            // The building page's return goes back to the main page with code M3, although its own
            // address names no building.
            Assert.Equal("/MobileVote/vote_main_h5.aspx?code=M3", staff.Url.PathAndQuery);
        }

        [Fact]
        public void BulletinsListTheClassAndOpenEachInItsViewer()
        {
            AddBuilding("M4");
            AddOwner("M4", "13500000004", "业主", 1, 0);
            // Documents of four classes are added; the path's extension decides which viewer a
            // listing links to, and an empty path marks a document made only of photos.
            string pdf = AddDoc("M4", 1, "公约M4", "doc/手机M4/公约.pdf", "最新信息");
            string word = AddDoc("M4", 2, "表决M4", "doc/手机M4/表决.docx", "0101");
            string pic = AddDoc("M4", 3, "海报M4", "doc/手机M4/海报.jpg", "通知公告");
            string photos = AddDoc("M4", 4, "照片M4", "", "通知公告");
            AddDoc("M4", 5, "章程M4", "doc/手机M4/章程.pdf", "业委会文件");
            Browser b = Browser.MobileSignIn("M4", "13500000004");
            // The menu is opened first, as an owner would, before the bulletin pages.
            b.Get("/MobileVote/vote_index_h5.aspx?class=11");

            b.Get("/MobileVote/vote_bulletin_h5.aspx?class=0101");
            // Class 0101 lists both the 最新信息 document and the 0101 document, the .pdf linked to
            // the PDF viewer and the .docx to the Word viewer.
            Assert.Contains("href='vote_pdf_h5.aspx?id=" + pdf + "'", b.Html);
            Assert.Contains("href='vote_word_h5.aspx?id=" + word + "'", b.Html);
            Assert.DoesNotContain("海报M4", b.Html);
            // Class 0103 lists the 业委会文件 document and nothing from 0101.
            Assert.Contains("章程M4", b.Get("/MobileVote/vote_bulletin_h5.aspx?class=0103"));
            Assert.DoesNotContain("公约M4", b.Html);

            b.Get("/MobileVote/vote_bulletin_h5.aspx?class=0102");
            // The 通知公告 poster is absent from the first view of class 0102 and appears only once a
            // query finds it.
            Assert.DoesNotContain("海报M4", b.Html);
            b.Post(new Dictionary<string, string> { { "txtFileName", "海报" } }, "btnQuery");
            // A query by file name finds the .jpg document and links it to the picture-document
            // page; the photo document's name does not match 海报, so it stays out.
            Assert.Contains("href='doc_picdoc_h5.aspx?id=" + pic + "'", b.Html);
            Assert.DoesNotContain("照片M4", b.Html);
            b.Post(new Dictionary<string, string> { { "txtFileName", "" }, { "txtNo", "4" } }, "btnQuery");
            // A query by number alone (txtNo 4, empty name) finds the document with no path,
            // linked to the photo-list page.
            Assert.Contains("href='doc_picfile_h5.aspx?id=" + photos + "'", b.Html);
            Assert.DoesNotContain("海报M4", b.Html);
            b.Post(new Dictionary<string, string>(), "btnReturn");
            // btnReturn on a bulletin page goes back to the index page.
            Assert.EndsWith("/MobileVote/vote_index_h5.aspx", b.Url.AbsolutePath);
        }

        [Fact]
        public void OwnersAndStaffAreFoundByNameAndQuestionnairesListed()
        {
            AddBuilding("M5");
            // The manager's unit 2-202 is what the owner search must show; the staff member has no
            // unit, and his relation column holds a job.
            AddOwner("M5", "13500000051", "业主", 2, -1, "2-202");
            AddOwner("M5", "13500000052", "物业", 0, 0, "", "水电工");
            Sql.Run("INSERT INTO tQuestionnaire(tBuilding,tFileName,tUrl,dIssueDate) VALUES('手机M5','绿化问卷M5','https://forms.example/m5a','2026-02-01'),"
                + "('手机M5','停车问卷M5','https://forms.example/m5b','2026-02-02'),('手机M6','别处问卷M5','https://forms.example/m6','2026-02-03')");
            Browser b = Browser.MobileSignIn("M5", "13500000051");
            b.Get("/MobileVote/vote_index_h5.aspx?class=12");
            b.Get("/MobileVote/vote_owner_h5.aspx");
            // The name prefix matches both seeded people, yet the default list shows only the
            // owner, so the staff member's mobile is absent.
            b.Post(new Dictionary<string, string> { { "txtName", "户1350000005" } }, "btnQuery");
            Assert.Contains("2-202", b.Html);
            Assert.DoesNotContain("13500000052", b.Html);
            // Selecting 物业 in rblProperty with __EVENTTARGET set imitates its automatic postback;
            // the list switches to staff and shows a 工种 column.
            b.Post(new Dictionary<string, string> { { "rblProperty", "物业" }, { "__EVENTTARGET", "rblProperty$1" } }, null);
            Assert.Contains("工种", b.Html);
            // In the staff list, txtUnitNo is matched against the stored job, so 水电 finds the 水电工
            // and the owner's unit drops out.
            b.Post(new Dictionary<string, string> { { "txtUnitNo", "水电" } }, "btnQuery");
            Assert.Contains("水电工", b.Html);
            Assert.DoesNotContain("2-202", b.Html);

            b.Get("/MobileVote/questionnaire_h5.aspx");
            // Questionnaires are filtered by building name; the row added under 手机M6 stays hidden
            // although its name resembles the others.
            Assert.Contains("href=\"https://forms.example/m5a\"", b.Html);
            Assert.DoesNotContain("别处问卷M5", b.Html);
            // The name query narrows the list to the matching questionnaire only.
            b.Post(new Dictionary<string, string> { { "txtFileName", "停车" } }, "btnQuery");
            Assert.Contains("停车问卷M5", b.Html);
            Assert.DoesNotContain("绿化问卷M5", b.Html);
        }

        [Fact]
        public void PdfDocumentOpensInThePageWithItsAttachmentsAndPhotos()
        {
            AddBuilding("M7");
            AddOwner("M7", "13500000007", "业主", 1, -1);
            string id = AddDoc("M7", 1, "公约M7", "doc/手机M7/公约M7.pdf", "最新信息");
            Sql.Run("INSERT INTO tDocPdfList(iDocId,tFilePath,dUpdtDate,tUpdtOper) VALUES(@id,'doc/手机M7/附件M7.pdf','2026-03-01','户M7')", "@id", id);
            // The photo path is stored with backslash separators, the form older picture rows use.
            Sql.Run("INSERT INTO tDocPicList(iDocId,tPicPath) VALUES(@id,'../DocPic\\\\20260301\\\\m7.jpg')", "@id", id);
            Browser b = new Browser();
            // A browser that has not signed in can still open the PDF page by id.
            b.Get("/MobileVote/vote_pdf_h5.aspx?id=" + id);
            // pdfurl is the document's stored path appended to the documents address.
            Assert.Contains("pdfurl: 'http://docs.example/doc/手机M7/公约M7.pdf'", b.Html);
            b = Browser.MobileSignIn("M7", "13500000007");
            b.Get("/MobileVote/vote_index_h5.aspx?class=11");
            b.Get("/MobileVote/vote_bulletin_h5.aspx?class=0101");
            b.Get("/MobileVote/vote_pdf_h5.aspx?id=" + id);
            Assert.Contains("pdfurl: 'http://docs.example/doc/手机M7/公约M7.pdf'", b.Html);
            Assert.Contains("../lib/node_modules/pdfh5/js/pdfh5.js", b.Html);
            Assert.Contains("照片显示（1）", b.Html);
            // The Word download button is absent on a PDF document's page.
            Assert.DoesNotContain("btnWordDownload", b.Html);

            b.Post(new Dictionary<string, string>(), "btnPdfDisp");
            Assert.EndsWith("/MobileVote/doc_pdf_list_h5.aspx", b.Url.AbsolutePath);
            // The attachment's display link is taken from the list page, since its id is assigned
            // by the database.
            string attachment = Regex.Match(b.Html, "href=\"(doc_pdf_disp_h5.aspx\\?id=\\d+)\">附件M7.pdf<").Groups[1].Value;
            b.Get("/MobileVote/" + attachment);
            Assert.Contains("pdfurl: 'http://docs.example/doc/手机M7//附件M7.pdf'", b.Html);
            b.Post(new Dictionary<string, string>(), "btnReturn");
            Assert.EndsWith("/MobileVote/doc_pdf_list_h5.aspx", b.Url.AbsolutePath);
            // The doubled quote in the SQL literal stores one apostrophe in the file name.
            Sql.Run("INSERT INTO tDocPdfList(iDocId,tFilePath,dUpdtDate,tUpdtOper) VALUES(@id,'doc/手机M7/O''Neil附件.pdf','2026-03-01','户M7')", "@id", id);
            b.Get("/MobileVote/doc_pdf_disp_h5.aspx?id=" + Sql.Run("SELECT MAX(iId) FROM tDocPdfList"));
            Assert.Contains("pdfurl: 'http://docs.example/doc/手机M7//O\\u0027Neil附件.pdf'", b.Html);

            b.Get("/MobileVote/vote_pdf_h5.aspx?id=" + id);
            // The photo list is opened from the PDF page and shows the document's name.
            b.Post(new Dictionary<string, string>(), "btnPicDisp");
            Assert.EndsWith("/MobileVote/doc_pic_list_h5.aspx", b.Url.AbsolutePath);
            Assert.Contains("公约M7", b.Html);
            b.Get("/MobileVote/doc_pic_disp_h5.aspx?picfile=http://docs.example/doc/DocPic/20260301/m7.jpg");
            Assert.Contains("src=\"http://docs.example/doc/DocPic/20260301/m7.jpg\"", b.Html);
            // Clicking the displayed picture returns to the photo list.
            Click(b, "imgDoc");
            Assert.EndsWith("/MobileVote/doc_pic_list_h5.aspx", b.Url.AbsolutePath);
        }

        /// <summary>
        /// Both paths climb two folders from the test's output folder into the site's src folder;
        /// the Word test writes its .docx under Docs and reads the generated HTML from there, and
        /// the video test checks its uploads under Src.
        /// </summary>
        static readonly string Src = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../src/"), Docs = Src + "doc/";

        [Fact]
        public void WordDocumentIsTurnedIntoHtmlAndTheVoteRecorded()
        {
            AddBuilding("M8");
            string owner = AddOwner("M8", "13500000008", "业主", 1, 0);
            Directory.CreateDirectory(Docs + "手机M8");
            // ZipFile.Open in Create mode refuses a file that already exists, so the previous
            // run's document is removed first.
            File.Delete(Docs + "手机M8/表决M8.docx");
            // The smallest .docx the page's conversion needs here is a zip whose word/document.xml
            // holds one paragraph of text.
            using (ZipArchive zip = ZipFile.Open(Docs + "手机M8/表决M8.docx", ZipArchiveMode.Create))
            using (StreamWriter w = new StreamWriter(zip.CreateEntry("word/document.xml").Open()))
                w.Write("<w:document xmlns:w=\"x\"><w:body><w:p><w:r><w:t>同意加装电梯</w:t></w:r></w:p></w:body></w:document>");
            string id = AddDoc("M8", 1, "表决M8", "doc/手机M8/表决M8.docx", "0101");
            // This row points at a file that is never written, so its page has no document to
            // open.
            string missing = AddDoc("M8", 2, "缺失M8", "doc/手机M8/缺失M8.docx", "0101");
            Browser b = Browser.MobileSignIn("M8", "13500000008");
            b.Get("/MobileVote/vote_index_h5.aspx?class=11");
            b.Get("/MobileVote/vote_bulletin_h5.aspx?class=0101");
            b.Get("/MobileVote/vote_word_h5.aspx?id=" + id);
            // The Word page shows the document's address on the web site.
            Assert.Contains("http://webvote.example/doc/手机M8/表决M8.docx", b.Html);
            // Opening the page writes an .html file next to the .docx, holding the paragraph as a
            // <p> element.
            Assert.Contains("<p>同意加装电梯</p>", File.ReadAllText(Docs + "手机M8/表决M8.html"));
            b.Post(new Dictionary<string, string>(), "btnOK");
            Assert.Contains("表决提交成功", b.Html);
            // btnOK records exactly one vote row tying the owner's id and name to the document.
            Assert.Equal(1, Convert.ToInt32(Sql.Run("SELECT COUNT(*) FROM tVoteList WHERE iOwnerId=@owner AND iDocListId=@id AND tOwner='户13500000008'", "@owner", owner, "@id", id)));
            // btnReturn2 leads back to the bulletin list the document was opened from.
            b.Post(new Dictionary<string, string>(), "btnReturn2");
            Assert.EndsWith("/MobileVote/vote_bulletin_h5.aspx", b.Url.AbsolutePath);

            Assert.Contains("COMException", b.Get("/MobileVote/vote_word_h5.aspx?id=" + missing));
            Browser stranger = new Browser();
            stranger.Get("/MobileVote/vote_word_h5.aspx?id=" + id);
            // Without a sign-in, the Word page sends the visitor to the sign-in page instead of
            // showing the document.
            Assert.EndsWith("/MobileVote/vote_login_h5.aspx", stranger.Url.AbsolutePath);
        }

        [Fact]
        public void PictureDocumentsShowTheirPictureAndPhotoList()
        {
            AddBuilding("M9");
            AddOwner("M9", "13500000009", "业主", 2, 0);
            // The apostrophe in the path tests how the picture link encodes it.
            string pic = AddDoc("M9", 1, "海报M9", "doc/手机M9/O'Neil海报.jpg", "通知公告");
            string photos = AddDoc("M9", 2, "照片M9", "", "通知公告");
            Sql.Run("INSERT INTO tDocPicList(iDocId,tPicPath) VALUES(@photos,'../DocPic\\\\20260302\\\\m9.jpg')", "@photos", photos);
            Browser b = Browser.MobileSignIn("M9", "13500000009");
            b.Get("/MobileVote/vote_index_h5.aspx?class=11");
            b.Get("/MobileVote/vote_bulletin_h5.aspx?class=0102");
            b.Get("/MobileVote/doc_picdoc_h5.aspx?id=" + pic);
            // The apostrophe in the picture's address appears HTML-encoded as &#39; in the link.
            Assert.Contains("href=\"doc_pic_disp_h5.aspx?picfile=http://files.example/doc/手机M9/O&#39;Neil海报.jpg\"", b.Html);
            // The document's number (iNo 1) is shown on the picture page.
            Assert.Contains("文件编号：1", b.Html);
            b.Post(new Dictionary<string, string>(), "btnReturn");
            Assert.EndsWith("/MobileVote/vote_bulletin_h5.aspx", b.Url.AbsolutePath);
            b.Get("/MobileVote/doc_picfile_h5.aspx?id=" + photos);
            Assert.Contains("照片显示（1）", b.Html);
            b.Post(new Dictionary<string, string>(), "btnPicDisp");
            // The stored ../DocPic path with backslashes is shown under the documents address as
            // doc/DocPic with forward slashes.
            Assert.Contains("http://docs.example/doc/DocPic/20260302/m9.jpg", b.Html);
        }

        [Fact]
        public void VideoPlaysAndASignedInOwnerUploadsANewVideo()
        {
            AddBuilding("M10");
            AddOwner("M10", "13500000010", "业主", 1, 0);
            // A tick-based name makes each run's upload new, since an existing name is refused.
            string name = "m10-" + DateTime.Now.Ticks + ".mp4";
            // Removing any earlier .txt lets the last assertion prove that a refused upload writes
            // nothing.
            File.Delete(Src + "RepairPic/m10.txt");
            // Loads the video page, checks that its src parameter is echoed into the source tag,
            // then posts every field the helper reads from that page plus the upload button and
            // the file, and returns the resulting page's HTML.
            Func<Browser, string, string> upload = (b, file) =>
            {
                b.Get("/MobileVote/vote_video_h5.aspx?src=../RepairPic/m10.mp4");
                Assert.Contains("<source src=\"../RepairPic/m10.mp4\" type=\"video/mp4\">", b.Html);
                MultipartFormDataContent form = new MultipartFormDataContent();
                foreach (KeyValuePair<string, string> f in Browser.Fields(b.Html))
                    form.Add(new StringContent(f.Value), f.Key);
                form.Add(new StringContent("上传"), "UploadButton");
                form.Add(new ByteArrayContent(Encoding.ASCII.GetBytes("m10 video")), "FileUpload1", file);
                return b.Read(b.Client.PostAsync(b.Url, form).Result);
            };
            Browser visitor = new Browser();
            // A visitor who has not signed in ends on the sign-in page instead of uploading.
            upload(visitor, name);
            Assert.EndsWith("/MobileVote/vote_login_h5.aspx", visitor.Url.AbsolutePath);
            Browser owner = Browser.MobileSignIn("M10", "13500000010");
            Assert.Contains("uploaded successfully", upload(owner, name));
            // The uploaded bytes are saved unchanged under RepairPic with the file name as given.
            Assert.Equal("m10 video", File.ReadAllText(Src + "RepairPic/" + name));
            // The same name a second time is refused with the 'Only a new mp4' message, as is a
            // file whose extension is not .mp4.
            Assert.Contains("Only a new mp4", upload(owner, name));
            Assert.Contains("Only a new mp4", upload(owner, "m10.txt"));
            Assert.False(File.Exists(Src + "RepairPic/m10.txt"));
        }

        [Fact]
        public void TestPagesButtonsGoToTheirPages()
        {
            Browser b = new Browser();
            b.Get("/MobileVote/test_home_h5.aspx");
            b.Post(new Dictionary<string, string>(), "Button1");
            // Button1 on the test home page opens the entry page for building 01, and Button2 the
            // sign-in page for the same code.
            Assert.Equal("/MobileVote/vote_home_h5.aspx?code=01", b.Url.PathAndQuery);
            b.Get("/MobileVote/test_home_h5.aspx");
            b.Post(new Dictionary<string, string>(), "Button2");
            Assert.Equal("/MobileVote/vote_login_h5.aspx?code=01", b.Url.PathAndQuery);
            b.Get("/MobileVote/vote_test.aspx");
            b.Post(new Dictionary<string, string> { { "text", "abc" } }, "Button5");
            // Button5 posts back to the same page, which keeps the typed value in the text field.
            Assert.EndsWith("/MobileVote/vote_test.aspx", b.Url.AbsolutePath);
            Assert.Contains("value=\"abc\"", b.Html);
            b.Post(new Dictionary<string, string>(), "Button3");
            Assert.Equal("/MobileVote/vote_login_h5.aspx?code=01", b.Url.PathAndQuery);
        }
    }
}
