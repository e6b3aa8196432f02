/*
 * Exercises the committee's WebForms pages as a committee user of a building made up for each
 * test. Each test signs in through SignIn, drives pages with Go (load, fill, then click or
 * auto-postback), reads results back from the HTML with Value and Id, and checks the database
 * through Db. Adding, querying, editing and deleting are chained on one Browser. Each save
 * redirects to the list page, and the next Go with a null page acts on that list. Deletes aimed at
 * another building's rows show that those rows survive.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace WebVote.Tests
{
    // The committee's pages in src/WebVote: owners, units, code tables and documents.
    public class CommitteePagesTests
    {
        // A committee user of a building of his own ("委员会小区<code>", code <code>) signs in.
        static Browser SignIn(string code, string models = "业委会信息管理")
        {
            // tPassword holds the Md5 of "pw", and tUserPassword the 16 characters from offset 8
            // of it, so the Md5 string must be at least 24 characters long. The login name is "wy"
            // plus the code and the power is 2. The models string decides which modules the user
            // may open.
            string md5 = Sql.Md5("pw");
            Sql.Run("INSERT INTO tUser(tUserName,tPassword,tUserPassword,nUserPower,tUserWebModel,tBuildingCode,tBuilding) VALUES(CONCAT('wy',@c),@md5,@md5s,2,@models,@c,CONCAT('委员会小区',@c))",
                "@c", code, "@md5", md5, "@md5s", md5.Substring(8, 16), "@models", models);
            Browser b = new Browser();
            b.Get("/WebVote/login.aspx");
            b.Post(new Dictionary<string, string> { { "username", "wy" + code }, { "password", "pw" } }, "LoginHavier");
            // The test fails here if sign-in did not reach index.aspx, so every test using this
            // helper starts signed in.
            Assert.EndsWith("/WebVote/index.aspx", b.Url.AbsolutePath);
            return b;
        }

        /// <summary>
        /// A null page keeps the current one, so a chain of calls acts on whatever the last
        /// redirect showed. Fields come as name/value pairs. With an odd count the last name is
        /// dropped, and a repeated name keeps its later value. Tests pass a null button together
        /// with __EVENTTARGET to imitate a control's auto-postback.
        /// </summary>
        static string Go(Browser b, string page, string button, params string[] fields)
        {
            if (page != null) b.Get("/WebVote/" + page);
            Dictionary<string, string> form = new Dictionary<string, string>();
            for (int i = 0; i + 1 < fields.Length; i += 2) form[fields[i]] = fields[i + 1];
            return b.Post(form, button);
        }

        static string Value(Browser b, string id)
        {
            // Matches a tag whose value attribute comes before its id attribute. With no match the
            // group is empty, so a missing control reads as "".
            return Regex.Match(b.Html, "value=\"([^\"]*)\"[^>]*id=\"" + id + "\"").Groups[1].Value;
        }

        static string Id(Browser b, string link)
        {
            // Takes the digits of the first link to that page followed by ?id=, so with several
            // rows it is the row listed first. The link text is used as a regex pattern, and no
            // match gives "".
            return Regex.Match(b.Html, link + "\\?id=(\\d+)").Groups[1].Value;
        }

        static string Db(string sql, params object[] args)
        {
            // Turns the scalar that Sql.Run returns into text, so counts and flags compare as
            // strings such as "1" or "-1".
            return Convert.ToString(Sql.Run(sql, args));
        }

        [Fact]
        public void CommitteePagesNeedSignInAndTheCommitteeModule()
        {
            // A fresh browser with no session is sent to the login page.
            Browser b = new Browser();
            b.Get("/WebVote/vote_doclist.aspx");
            Assert.EndsWith("/WebVote/login.aspx", b.Url.AbsolutePath);
            // A user whose models string lacks the committee module signs in, but is refused the
            // committee pages.
            b = SignIn("C0", "物业信息管理");
            b.Get("/WebVote/vote_ownerlist.aspx");
            Assert.Contains("无权限，请重新登录！", b.Html);
            // nor are the module's documents or an owner's edit page shown
            Sql.Run("INSERT INTO tDocList(iNo,tFileName,tFilePath,tClass,bDisp,dIssueDate,tBuildingCode,tBuilding) VALUES(1,'零号通知','doc/委员会小区C0/零号通知.pdf','通知公告',-1,NOW(),'C0','委员会小区C0')");
            Sql.Run("INSERT INTO tOwner(tName,tMobile,tPassword,tBuildingCode,tBuilding) VALUES('零号业主','13600000001','pw','C0','委员会小区C0')");
            b.Get("/WebVote/vote_doclist.aspx");
            Assert.Contains("无权限，请重新登录！", b.Html);
            Assert.DoesNotContain("零号通知", b.Html);
            b.Get("/WebVote/vote_ownerlist_edit.aspx?id=" + Db("SELECT iId FROM tOwner WHERE tMobile='13600000001'"));
            Assert.Contains("无权限，请重新登录！", b.Html);
            Assert.DoesNotContain("零号业主", b.Html);
        }

        [Fact]
        public void BuildingNumbersAreListedAddedWithTheirIndexCodeEditedAndDeleted()
        {
            Browser b = SignIn("C1");
            // Code table 1 is the building-number table. New entries are added on the add page,
            // and each save returns to this list.
            b.Get("/WebVote/vote_code_set.aspx?code=1");
            Assert.Contains("楼栋设定", b.Html);
            Go(b, "vote_code_set_add.aspx", "btnOK", "txtCode", "1", "txtName", "一号楼");
            Go(b, "vote_code_set_add.aspx", "btnOK", "txtCode", "2", "txtName", "Tower b");
            Assert.EndsWith("/WebVote/vote_code_set.aspx", b.Url.AbsolutePath);
            // The list shows an index code derived from the name. A Chinese name gives the
            // initials of its syllables (一号楼 → YHL), and a Latin name is upper-cased (Tower b →
            // TOWER B).
            Assert.Contains("<td>YHL</td>", b.Html);
            Assert.Contains("<td>TOWER B</td>", b.Html);
            // Querying by the name "Tower" leaves only the Latin entry, so Id below picks that
            // row's edit link.
            Go(b, null, "btnOK", "txtName", "Tower");
            Assert.DoesNotContain("一号楼", b.Html);
            string id = Id(b, "vote_code_set_edit.aspx");
            Go(b, "vote_code_set_edit.aspx?id=" + id, "btnOK", "txtName", "绿地二号楼");
            // Renaming recomputes the code, as 绿地二号楼 → LDEHL.
            Assert.Contains("<td>LDEHL</td>", b.Html);
            // Deleting by id redirects straight back to the list, and the renamed row is gone.
            b.Get("/WebVote/vote_code_set_delete.aspx?id=" + id);
            Assert.EndsWith("/WebVote/vote_code_set.aspx", b.Url.AbsolutePath);
            Assert.DoesNotContain("绿地二号楼", b.Html);
        }

        [Fact]
        public void UnitNumbersAreMadeOfBuildingFloorAndRoomAndEditedAndDeleted()
        {
            Browser b = SignIn("C2");
            // Building 7 goes into table 1 and room 02 into table 6, so the unit page has a
            // building and a room to combine.
            b.Get("/WebVote/vote_code_set.aspx?code=1");
            Go(b, "vote_code_set_add.aspx", "btnOK", "txtCode", "7", "txtName", "七号楼");
            b.Get("/WebVote/vote_code_set.aspx?code=6");
            Go(b, "vote_code_set_add.aspx", "btnOK", "txtCode", "02", "txtName", "02");
            Assert.Contains("<td>02</td>", b.Html);

            // A floor that is not digits is refused with a message, and nothing is saved.
            Go(b, "vote_unitnolist_add.aspx", "btnOK", "txtFloor", "三");
            Assert.Contains("楼层必须输入数字", b.Html);
            // Auto-posting the floor field rebuilds the unit number as building + floor + room, so
            // 7, 3 and 02 give 7302.
            Go(b, null, null, "txtFloor", "3", "__EVENTTARGET", "txtFloor");
            Assert.Equal("7302", Value(b, "txtUnitNo"));
            Go(b, null, "btnOK");
            Assert.EndsWith("/WebVote/vote_unitnolist.aspx", b.Url.AbsolutePath);
            Assert.Contains("<td>7302</td>", b.Html);

            string id = Id(b, "vote_unitnolist_edit.aspx");
            // Saving floor 12 rebuilds the number the same way: 7 + 12 + 02 = 71202. The list is
            // then queried by unit number; it matches 71202 but not 99.
            Go(b, "vote_unitnolist_edit.aspx?id=" + id, "btnOK", "txtFloor", "12");
            Go(b, null, "btnOK", "txtUnitNo", "71202");
            Assert.Contains("<td>71202</td>", b.Html);
            Go(b, null, "btnOK", "txtUnitNo", "99");
            Assert.DoesNotContain("71202", b.Html);
            b.Get("/WebVote/vote_unitnolist_delete.aspx?id=" + id);
            Assert.EndsWith("/WebVote/vote_unitnolist.aspx", b.Url.AbsolutePath);
            Assert.DoesNotContain("71202", b.Html);
            // another building's unit stays
            Sql.Run("INSERT INTO tUnitNo(tUnitNo,tBuilding,tBuildingCode) VALUES('C9-1','委员会小区C9','C9')");
            string other = Db("SELECT iId FROM tUnitNo WHERE tUnitNo='C9-1'");
            b.Get("/WebVote/vote_unitnolist_delete.aspx?id=" + other);
            Assert.Contains("删除未完成", b.Html);
            Assert.Equal("1", Db("SELECT COUNT(*) FROM tUnitNo WHERE iId=@id", "@id", other));
        }

        [Fact]
        public void OwnersAreAddedFromTheirUnitQueriedEditedKeepingTheVoteAndDeleted()
        {
            Browser b = SignIn("C3");
            // Building 3, rooms 01 and 02, and two units are seeded directly: 3101 with area 90
            // and 3502 with area 0.
            Sql.Run("INSERT INTO tBuildingNo(tCode,tName,tBuilding) VALUES('3','三号楼','委员会小区C3')");
            Sql.Run("INSERT INTO tRoomNo(tCode,tName,tBuilding) VALUES('01','01','委员会小区C3'),('02','02','委员会小区C3')");
            Sql.Run("INSERT INTO tUnitNo(tBuildingNo,tFloor,tRoom,tUnitNo,tBuilding,tBuildingCode,nArea) VALUES('3','1','01','3101','委员会小区C3','C3',90),('3','5','02','3502','委员会小区C3','C3',0)");
            // Choosing unit 3502 auto-posts back and fills the floor and room from the unit row,
            // here 5 and 02.
            Go(b, "vote_ownerlist_add.aspx", null, "ddlUnitNo", "3502", "__EVENTTARGET", "ddlUnitNo");
            Assert.Equal("5", Value(b, "txtFloor"));
            Assert.Contains("<option selected=\"selected\" value=\"02\">", b.Html);
            // Vote choice 1 is stored as -1 in bVote.
            Go(b, null, "btnOK", "txtName", "钱七", "txtMobile", "13600000301", "txtPassword", "pw", "ddlVote", "1");
            Assert.EndsWith("/WebVote/vote_ownerlist.aspx", b.Url.AbsolutePath);
            Assert.Contains("钱七", b.Html);
            Assert.Equal("-1", Db("SELECT bVote FROM tOwner WHERE tMobile='13600000301'"));

            // A second row with the same name and mobile on the same unit is refused.
            Go(b, "vote_ownerlist_add.aspx", "btnOK", "ddlUnitNo", "3502", "txtFloor", "5", "txtName", "钱七", "txtMobile", "13600000301");
            Assert.Contains("小区+栋室号+用户名+手机号不能重复", b.Html);
            // A new person asking for the vote on 3502 is refused because the unit already has a
            // voter. The next call changes only the unit, to 3101, which has no voter yet, and
            // saves.
            Go(b, null, "btnOK", "txtName", "孙八", "txtMobile", "13600000302", "ddlVote", "1");
            Assert.Contains("小区+栋室号+投票权不能重复", b.Html);
            Go(b, null, "btnOK", "ddlUnitNo", "3101");
            Assert.EndsWith("/WebVote/vote_ownerlist.aspx", b.Url.AbsolutePath);
            Assert.Contains("孙八", b.Html);

            // The list query filters by part of the name together with the vote choice. Both
            // owners hold the vote, so here the name alone decides.
            Go(b, null, "btnOK", "txtName", "钱", "ddlVote", "1");
            Assert.Contains("钱七", b.Html);
            Assert.DoesNotContain("孙八", b.Html);
            // With the name cleared, vote choice 0 and unit 3101, the query finds only the owner
            // on that unit.
            Go(b, null, "btnOK", "txtName", "", "ddlVote", "0", "txtUnitNo", "3101");
            Assert.Contains("孙八", b.Html);
            Assert.DoesNotContain("钱七", b.Html);
            // Choosing property value 1 auto-posts back. Querying again with it set leaves 孙八 out.
            Go(b, null, null, "ddlProperty", "1", "__EVENTTARGET", "ddlProperty");
            Go(b, null, "btnOK");
            Assert.DoesNotContain("孙八", b.Html);

            // an owner without the vote joins a unit that has its voter
            Go(b, "vote_ownerlist_add.aspx", "btnOK", "ddlUnitNo", "3502", "txtFloor", "5", "txtName", "周十", "txtMobile", "13600000303");
            Assert.EndsWith("/WebVote/vote_ownerlist.aspx", b.Url.AbsolutePath);
            // No vote choice was posted, and the row is stored with bVote 0.
            Assert.Equal("0", Db("SELECT bVote FROM tOwner WHERE tMobile='13600000303'"));

            // 钱七's id drives the edit and delete steps below.
            string id = Db("SELECT iId FROM tOwner WHERE tMobile='13600000301'");
            // another unit brings its own area
            Go(b, "vote_ownerlist_edit.aspx?id=" + id, null, "ddlUnitNo", "3101", "__EVENTTARGET", "ddlUnitNo");
            // The area comes from unit 3101's row: 90, shown with two decimals as 90.00.
            Assert.Equal("90.00", Value(b, "txtArea"));
            // The edit page is reloaded and saved with only a new nickname. bVote must still be
            // -1, since the CONCAT check reads both columns.
            Go(b, "vote_ownerlist_edit.aspx?id=" + id, "btnOK", "txtNickName", "小钱");
            Assert.EndsWith("/WebVote/vote_ownerlist.aspx", b.Url.AbsolutePath);
            Assert.Equal("小钱 -1", Db("SELECT CONCAT(tNickName,' ',bVote) FROM tOwner WHERE iId=@id", "@id", id));
            // Delete redirects to the list, where 钱七 no longer appears.
            b.Get("/WebVote/vote_ownerlist_delete.aspx?id=" + id);
            Assert.EndsWith("/WebVote/vote_ownerlist.aspx", b.Url.AbsolutePath);
            Assert.DoesNotContain("钱七", b.Html);
            // another building's owner stays
            Sql.Run("INSERT INTO tOwner(tName,tMobile,tPassword,tBuildingCode,tBuilding) VALUES('别处业主','13600000309','pw','C9','委员会小区C9')");
            string other = Db("SELECT iId FROM tOwner WHERE tMobile='13600000309'");
            // Another building's owner cannot be deleted from here. The page reports the delete as
            // not completed, and the row count stays 1.
            b.Get("/WebVote/vote_ownerlist_delete.aspx?id=" + other);
            Assert.Contains("删除未完成", b.Html);
            Assert.Equal("1", Db("SELECT COUNT(*) FROM tOwner WHERE iId=@id", "@id", other));
        }

        static void Upload(Browser b, string fileName, string text)
        {
            // Sends the text as UTF-8 bytes in the fileUpload field with a click on btnUpload,
            // keeping the Chinese file name.
            b.PostFile("btnUpload", "fileUpload", fileName, System.Text.Encoding.UTF8.GetBytes(text));
        }

        // Where the button's postback redirects to, without following it (the link's host is not this machine).
        static string Redirect(Browser b, string button)
        {
            // Posts the current page's fields plus the button name, which is how a WebForms
            // postback marks the clicked button. The value "x" is arbitrary.
            Dictionary<string, string> form = Browser.Fields(b.Html);
            form[button] = "x";
            // Shares the browser's cookies so the same session is used, and stops at the first
            // response so its Location header can be read. A response with no Location makes
            // ToString throw.
            HttpClient once = new HttpClient(new HttpClientHandler { CookieContainer = b.Handler.CookieContainer, AllowAutoRedirect = false });
            return once.PostAsync(b.Url, new FormUrlEncodedContent(form)).Result.Headers.Location.ToString();
        }

        [Fact]
        public void DocumentsAreUploadedListedByClassAndIssueDateHiddenAndViewed()
        {
            Browser b = SignIn("C4");
            b.Get("/WebVote/vote_doclist_add.aspx");
            // Uploading fills the file name without its extension, and fills a path under the
            // building's folder. Fetching that path under Browser.Root must return exactly the
            // uploaded text.
            Upload(b, "业主大会决议.pdf", "%PDF-1.4 决议");
            Assert.Equal("业主大会决议", Value(b, "txtFileName"));
            Assert.Equal("%PDF-1.4 决议", new HttpClient().GetStringAsync(new Uri(new Uri(Browser.Root), Value(b, "txtFilePath"))).Result);
            Go(b, null, "btnOK", "ddlClass", "通知公告", "ddlVote", "1");
            Assert.EndsWith("/WebVote/vote_doclist.aspx", b.Url.AbsolutePath);
            Assert.Contains("业主大会决议", b.Html);
            // The stored path is doc/, then the building name, then the file name.
            Assert.Equal("doc/委员会小区C4/业主大会决议.pdf", Db("SELECT tFilePath FROM tDocList WHERE tBuildingCode='C4'"));

            // Querying by another class, or with vote choice 2, hides the document.
            Go(b, null, "btnOK", "ddlClass", "最新信息");
            Assert.DoesNotContain("业主大会决议", b.Html);
            Go(b, null, "btnOK", "ddlClass", "全部", "ddlVote", "2");
            Assert.DoesNotContain("业主大会决议", b.Html);
            // btnSelect2 shows the second issue-date calendar. The first day link's postback
            // argument is a day count that the test adds to its base date, so 31 would be one
            // month after it. The text box must then show that date.
            Go(b, null, "btnSelect2", "ddlVote", "1");
            string day = Regex.Match(b.Html, "__doPostBack\\('calIssueDate2','(\\d+)'\\)").Groups[1].Value;
            Go(b, null, null, "__EVENTTARGET", "calIssueDate2", "__EVENTARGUMENT", day);
            // Querying with that second issue date leaves the document out.
            Go(b, null, "btnOK");
            Assert.Equal(new DateTime(2000, 1, 1).AddDays(int.Parse(day)).ToString("yyyy-MM-dd"), Value(b, "txtIssueDate2"));
            Assert.DoesNotContain("业主大会决议", b.Html);

            string id = Db("SELECT iId FROM tDocList WHERE tBuildingCode='C4'");
            // The C# literal gives SQL two backslashes per separator, which the SQL literal reads
            // as one. The view prints the stored path after the doc/ folder with ../ removed.
            Sql.Run("INSERT INTO tDocPicList(iDocId,tPicPath,dUpdtDate) VALUES(@id,'../DocPic\\\\20260301\\\\p1.jpg',NOW())", "@id", id);
            b.Get("/WebVote/doc_view.aspx?id=" + id);
            Assert.Contains("<iframe src='http://webvote.example/doc/委员会小区C4/业主大会决议.pdf'", b.Html);
            Assert.Contains("src='http://webvote.example/doc/DocPic\\20260301\\p1.jpg'", b.Html);
            // A visitor with no session still gets the document frame, but not its pictures.
            Browser visitor = new Browser();
            visitor.Get("/WebVote/doc_view.aspx?id=" + id);
            Assert.Contains("<iframe src='http://webvote.example/doc/委员会小区C4/业主大会决议.pdf'", visitor.Html);
            Assert.DoesNotContain("p1.jpg", visitor.Html);
            // Deleting from the list only hides the document; the row stays with bDisp 0.
            b.Get("/WebVote/vote_doclist_delete.aspx?id=" + id);
            Assert.Equal("0", Db("SELECT bDisp FROM tDocList WHERE iId=@id", "@id", id));
        }

        [Fact]
        public void DocumentsAreEditedWithANewFileTheirWordDownloadedPicturesAndThemselvesDeleted()
        {
            Browser b = SignIn("C5");
            // A document with a deadline is seeded directly, then two pictures are attached to it.
            Sql.Run("INSERT INTO tDocList(iNo,tFileName,tFilePath,tClass,dIssueDate,dDeadLine,tBuildingCode,tBuilding) VALUES(4,'旧文件','doc/委员会小区C5/旧文件.pdf','通知公告','2026-03-01','2026-04-01','C5','委员会小区C5')");
            string id = Db("SELECT iId FROM tDocList WHERE tBuildingCode='C5'");
            Sql.Run("INSERT INTO tDocPicList(iDocId,tPicPath,dUpdtDate) VALUES(@id,'../DocPic\\\\x\\\\p1.jpg',NOW()),(@id,'../DocPic\\\\x\\\\p2.jpg',NOW())", "@id", id);
            b.Get("/WebVote/vote_doclist_edit.aspx?id=" + id);
            Assert.Equal("2026-04-01", Value(b, "txtDeadLine"));
            // No download button is offered while the document has no Word file.
            Assert.DoesNotContain("btnDownload", b.Html);
            // Uploading a .docx and then a .pdf records a Word file, and leaves the path on the
            // later PDF.
            Upload(b, "新文件.docx", "word");
            Upload(b, "新文件.pdf", "pdf");
            Assert.Equal("doc/委员会小区C5/新文件.pdf", Value(b, "txtFilePath"));
            // Status 02 is saved as 发布 and ddlWuYe choice 1 as -1. bHasWord is -1 because of the
            // Word upload.
            Go(b, null, "btnOK", "txtFileName", "新文件", "ddlClass", "业委会文件", "ddlStatus", "02", "ddlWuYe", "1");
            Assert.EndsWith("/WebVote/vote_doclist.aspx", b.Url.AbsolutePath);
            Assert.Equal("新文件 业委会文件 发布 -1 -1", Db("SELECT CONCAT_WS(' ',tFileName,tClass,tStatus,bWuYe,bHasWord) FROM tDocList WHERE iId=@id", "@id", id));

            b.Get("/WebVote/vote_doclist_edit.aspx?id=" + id);
            // Takes the value of the first picture checkbox and posts it ticked with btnDeletePic.
            // Only p1 goes, and p2 is then shown with forward slashes.
            string pic = Regex.Match(b.Html, "name=\"lstPic\\$0\" value=\"(\\d+)\"").Groups[1].Value;
            Go(b, null, "btnDeletePic", "lstPic$0", pic);
            Assert.DoesNotContain("p1.jpg", b.Html);
            Assert.Contains("http://portal.example/doc/DocPic/x/p2.jpg", b.Html);
            // The Word download is a redirect to a .docx under the doc folder, read without
            // following it.
            string word = Redirect(b, "btnDownload");
            Assert.StartsWith("http://portal.example/doc/", word);
            Assert.EndsWith(".docx", word);

            b.Get("/WebVote/vote_doclist_edit.aspx?id=" + id);
            // btnDelete on the edit page removes the row itself, unlike the list's delete.
            Go(b, null, "btnDelete");
            Assert.Contains("删除成功!", b.Html);
            Assert.Equal("0", Db("SELECT COUNT(*) FROM tDocList WHERE iId=@id", "@id", id));
        }
    }
}
