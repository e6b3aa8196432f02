/*
 * Runs the phone inspection pages through Browser and checks each result twice: in the rendered
 * HTML and, through Sql.Run, in the database rows behind it. Each test passes its own code to
 * SignIn, which inserts that code's building, inspector, items and options, so tests don't share
 * rows. Start posts the list page's button and returns the building's newest log id. Record and
 * Pic insert evaluation rows directly to set up state without the pages. Several pages are later
 * fetched without an id, so the order of Get and Post calls within a test matters.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace WebVote.Tests
{
    // Inspections (测评) on the phone: the day's check, its photos and records, publishing, scores and fixes (MobileVote/cp_*_h5).
    public class InspectionTests
    {
        // A 4x4 picture, as the phone's camera script posts it.
        const string Photo = "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAIAAAAmkwkpAAAAEElEQVR4nGM4IScHRwzEcQCxYxBBO0tjggAAAABJRU5ErkJggg==";
        /// <summary>
        /// Local date as yyyy-MM-dd, matched against dCheckDate and against the per-day folder in
        /// saved photo paths.
        /// </summary>
        static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");

        // An inspector of a building of his own, with its standard, signs in on the phone and opens 巡查登记.
        static Browser SignIn(string code)
        {
            // For code "71" the building is "测评小区71", and the inspector's mobile number below is
            // "159770071".
            string building = "测评小区" + code;
            Sql.Run("INSERT INTO tBuilding(tCode,tName) VALUES(@c,@b)", "@c", code, "@b", building);
            // The inspector has nUserPower 1 and bManager -1, password 'pw'. The mobile number is
            // '1597700' plus the code, which is what the sign-in call below uses.
            Sql.Run("INSERT INTO tOwner(tName,tMobile,tPassword,tBuildingCode,tBuilding,tUnitNo,tKind,nUserPower,bManager) VALUES(CONCAT('巡查员',@c),"
                + "CONCAT('1597700',@c),'pw',@c,@b,'1-101','业主',1,-1)", "@c", code, "@b", building);
            Sql.Run("INSERT INTO tCpItem(tBuildingCode,tCode,tName) VALUES(@c,'01','环境卫生'),(@c,'02','公共设施')", "@c", code);
            // Each item gets a '0000' '请选择' placeholder scoring 0, plus one real option. Option
            // '0101' scores 2, needs a picture and has standard HJ-01. Option '0201' scores 3 and
            // needs none. The tests later look for these as ">-2<", ">HJ-01<", ">-3<" and
            // "没有选择照片".
            Sql.Run("INSERT INTO tCpOption(tBuildingCode,tItemName,tCode,tName,nScore,bNeedPic,tStandardCode) VALUES(@c,'环境卫生','0000','请选择',0,0,''),"
                + "(@c,'环境卫生','0101','楼道有垃圾',2,-1,'HJ-01'),(@c,'公共设施','0000','请选择',0,0,''),(@c,'公共设施','0201','路灯不亮',3,0,'SS-01')", "@c", code);
            Browser b = Browser.MobileSignIn(code, "1597700" + code);
            // Leaves the browser on the list page, so the Start helper's button post lands there.
            b.Get("/MobileVote/cp_list_new_h5.aspx");
            return b;
        }

        // 开始巡查: the day's log, then the photo page.
        static string Start(Browser b, string code)
        {
            // Posts no fields and clicks btnOK. The page is expected to redirect to the photo
            // page. MAX(iId) for the building is then the log that was made or reused.
            b.Post(new Dictionary<string, string>(), "btnOK");
            Assert.EndsWith("/MobileVote/cp_pic_h5.aspx", b.Url.AbsolutePath);
            return Sql.Run("SELECT MAX(iId) FROM tEvaluationLog WHERE tBuildingCode=@c", "@c", code).ToString();
        }

        /// <summary>
        /// Always stores item 环境卫生 and option code '0101      ', padded to ten characters as the
        /// drop-down value is, whatever option name and score are passed. The tests pass an empty
        /// title for records not yet published under a title.
        /// </summary>
        static string Record(string log, string code, string option, int score, string pics, string title)
        {
            Sql.Run("INSERT INTO tEvaluationRecord(iEvaluationLogId,tBuildingCode,tItemName,tOptionCode,tOptionName,nScore,tCheckOper,dCheckDate,tPicList,tAuditTitle,dAuditDate) VALUES(@log,"
                + "@c,'环境卫生','0101      ',@option,@score,CONCAT('巡查员',@c),@today,@pics,@title,NOW())",
                "@log", log, "@c", code, "@option", option, "@score", score, "@today", Today, "@pics", pics, "@title", title);
            // Returns the newest record id in the whole table, not only this building's.
            return Sql.Run("SELECT MAX(iId) FROM tEvaluationRecord").ToString();
        }

        /// <summary>
        /// record "0" leaves the photo unattached. In the tests, selected -1 marks a photo already
        /// taken by a record and 0 a free one. Every row points at the same path.
        /// </summary>
        static string Pic(string log, string record, int selected)
        {
            Sql.Run("INSERT INTO tEvaluationPicList(iEvaluationLogId,iEvaluationRecordId,bSelected,tPicPath) VALUES(@log,@record,@selected,'../EvaluationPic/x.jpg')",
                "@log", log, "@record", record, "@selected", selected);
            return Sql.Run("SELECT MAX(iId) FROM tEvaluationPicList").ToString();
        }

        // Chooses in a drop-down that posts back.
        static void Choose(Browser b, string list, string value)
        {
            // Setting __EVENTTARGET to the list's own name imitates ASP.NET's auto-postback
            // script, so the server raises the list's change event. No button is named.
            b.Post(new Dictionary<string, string> { { "__EVENTTARGET", list }, { list, value } }, null);
        }

        /// <summary>
        /// Fetches the image and reads its width and height from the JPEG frame header, returning
        /// width first. The link is resolved against /MobileVote/, so "../EvaluationPic/..."
        /// becomes "/EvaluationPic/..." at the site root.
        /// </summary>
        static int[] JpegSize(string link)
        {
            byte[] jpg = new HttpClient().GetByteArrayAsync(new Uri(new Uri(Browser.Root + "/MobileVote/"), link)).Result;
            // Index 2 skips the two-byte start-of-image marker. Each pass checks whether the
            // marker at i is SOF0 (C0) or SOF2 (C2). If not, it skips 2 bytes plus the segment's
            // big-endian length.
            int i = 2;
            while (jpg[i + 1] != 0xC0 && jpg[i + 1] != 0xC2) i += 2 + (jpg[i + 2] << 8 | jpg[i + 3]);
            // In a SOF segment, bytes i+5..i+6 hold the height and i+7..i+8 the width.
            return new[] { jpg[i + 7] << 8 | jpg[i + 8], jpg[i + 5] << 8 | jpg[i + 6] };
        }

        [Fact]
        public void StartingTheCheckMakesTheDaysLogOnceAndListsItsRecordsWithTheDeduction()
        {
            Browser b = SignIn("71");
            string log = Start(b, "71");
            b.Get("/MobileVote/cp_list_new_h5.aspx");
            // Leaving for the list and starting again must return the same log, and the count
            // below must stay 1 for the building and day.
            Assert.Equal(log, Start(b, "71"));
            Assert.Equal("1", Sql.Run("SELECT COUNT(*) FROM tEvaluationLog WHERE tBuildingCode='71' AND dCheckDate=@today", "@today", Today).ToString());
            Record(log, "71", "楼道有垃圾", 2, "", "");
            Record(log, "71", "路灯不亮", 3, "", "");
            b.Get("/MobileVote/cp_list_new_h5.aspx");
            Assert.Contains("路灯不亮", b.Html);
            // The two records deduct 2 and 3, so the list shows a total of 5.
            Assert.Contains("总扣分：<b>5</b>", b.Html);
        }

        [Fact]
        public void APhotoIsSavedWithItsHalfSizeCopyAndOfferedForTheLog()
        {
            Browser b = SignIn("72");
            string log = Start(b, "72");
            // Posting img with no button saves the photo under the day's folder, named with the
            // building code and "_img".
            b.Post(new Dictionary<string, string> { { "img", Photo } }, null);
            string path = Sql.Run("SELECT tPicPath FROM tEvaluationPicList WHERE iEvaluationLogId=@log", "@log", log).ToString();
            Assert.StartsWith("../EvaluationPic/" + Today + "/72_img", path);
            Assert.Equal(new[] { 4, 4 }, JpegSize(path));
            // The small copy's path is derived from the full one,
            // "../EvaluationPic/<day>/72_imgN.jpg" becoming
            // "../EvaluationPic/small/<day>/72_imgNsmall.jpg", and must be 2x2.
            Assert.Equal(new[] { 2, 2 }, JpegSize(path.Replace("EvaluationPic/", "EvaluationPic/small/").Replace(".jpg", "small.jpg")));
            b.Get("/MobileVote/cp_add_h5.aspx");
            // The unattached photo is offered on the add page.
            Assert.Contains(path, b.Html);
            // a photo that can't be read is said so, and not recorded
            b.Get("/MobileVote/cp_pic_h5.aspx");
            b.Post(new Dictionary<string, string> { { "img", "data:image/png;base64,AAAA" } }, null);
            Assert.Contains("无法保存", b.Html);
            // Still 1: the photo saved earlier, and nothing for the unreadable one.
            Assert.Equal("1", Sql.Run("SELECT COUNT(*) FROM tEvaluationPicList WHERE iEvaluationLogId=@log", "@log", log).ToString());
        }

        [Fact]
        public void RecordingAProblemShowsTheOptionsRulesAndTakesTheUnrecordedPhotos()
        {
            Browser b = SignIn("73");
            string log = Start(b, "73");
            b.Get("/MobileVote/cp_add_h5.aspx");
            Choose(b, "ddlItem", "公共设施");
            // Choosing 公共设施 must narrow the option list to that item's options.
            Assert.Contains("路灯不亮", b.Html);
            Assert.DoesNotContain("楼道有垃圾", b.Html);
            // Submitting with only the placeholders chosen gives "请选择项目及问题".
            b.Post(new Dictionary<string, string>(), "btnOK");
            Assert.Contains("请选择项目及问题", b.Html);
            Choose(b, "ddlItem", "环境卫生");
            Choose(b, "ddlOption", "0101      ");
            Assert.Contains(">-2<", b.Html);
            Assert.Contains(">HJ-01<", b.Html);
            // Option 0101 needs a picture, and none has been taken for this log yet.
            b.Post(new Dictionary<string, string>(), "btnOK");
            Assert.Contains("没有选择照片", b.Html);

            b.Get("/MobileVote/cp_pic_h5.aspx");
            b.Post(new Dictionary<string, string> { { "img", Photo } }, null);
            string pic = Sql.Run("SELECT MAX(iId) FROM tEvaluationPicList WHERE iEvaluationLogId=@log", "@log", log).ToString();
            b.Get("/MobileVote/cp_add_h5.aspx");
            Choose(b, "ddlOption", "0101      ");
            b.Post(new Dictionary<string, string>(), "btnOK");
            Assert.EndsWith("/MobileVote/cp_list_new_h5.aspx", b.Url.AbsolutePath);
            Assert.Contains("楼道有垃圾", b.Html);
            // tPicList holds the photo's id, not its path, and the standard code comes from the
            // option.
            Assert.Equal("环境卫生|2|HJ-01|" + pic, Sql.Run("SELECT CONCAT_WS('|',tItemName,nScore,tStandardCode,tPicList) FROM tEvaluationRecord WHERE iEvaluationLogId=@log", "@log", log));
            b.Get("/MobileVote/cp_add_h5.aspx");
            // Once attached to a record, the photo is no longer offered.
            Assert.DoesNotContain("EvaluationPic/" + Today + "/73_img", b.Html);
        }

        [Fact]
        public void ARecordIsEditedAndItsPhotoDroppedOrDeletedUnlessItsLogPassedReview()
        {
            Browser b = SignIn("74");
            string log = Start(b, "74");
            string pic = Pic(log, "0", -1);
            // The record lists the photo's id in tPicList, and the photo is marked as taken.
            string id = Record(log, "74", "楼道有垃圾", 2, pic, "");
            b.Get("/MobileVote/cp_list_new_h5.aspx");
            b.Get("/MobileVote/cp_edit_h5.aspx?id=" + id);
            Choose(b, "ddlItem", "公共设施");
            Choose(b, "ddlOption", "0201      ");
            Assert.Contains(">-3<", b.Html);
            // Saving after switching item and option rewrites the record's item, option name and
            // score to those of 0201.
            b.Post(new Dictionary<string, string> { { "txtOption", "" } }, "btnSave");
            Assert.EndsWith("/MobileVote/cp_list_new_h5.aspx", b.Url.AbsolutePath);
            Assert.Equal("公共设施|路灯不亮|3", Sql.Run("SELECT CONCAT_WS('|',tItemName,tOptionName,nScore) FROM tEvaluationRecord WHERE iId=@id", "@id", id));

            b.Get("/MobileVote/cp_edit_h5.aspx?id=" + id);
            // Ticks the first photo in the list and drops it. CONCAT_WS gives "|0" only when
            // tPicList is an empty string rather than NULL, and the photo's bSelected is back to
            // 0.
            b.Post(new Dictionary<string, string> { { "lstPic$0", pic } }, "btnOK");
            Assert.Equal("|0", Sql.Run("SELECT CONCAT_WS('|',r.tPicList,p.bSelected) FROM tEvaluationRecord r, tEvaluationPicList p WHERE r.iId=@id AND p.iId=@pic", "@id", id, "@pic", pic));

            b.Post(new Dictionary<string, string>(), "btnDelete");
            Assert.EndsWith("/MobileVote/cp_list_new_h5.aspx", b.Url.AbsolutePath);
            Assert.Equal("0", Sql.Run("SELECT COUNT(*) FROM tEvaluationRecord WHERE iId=@id", "@id", id).ToString());

            string kept = Record(log, "74", "楼道有垃圾", 2, "", "");
            // Once the log is '初审通过', deleting a record is refused with "已审核，不能删除" and the row
            // stays.
            Sql.Run("UPDATE tEvaluationLog SET tStatus='初审通过' WHERE iId=@log", "@log", log);
            b.Get("/MobileVote/cp_edit_h5.aspx?id=" + kept);
            b.Post(new Dictionary<string, string>(), "btnDelete");
            Assert.Contains("已审核，不能删除", b.Html);
            Assert.Equal("1", Sql.Run("SELECT COUNT(*) FROM tEvaluationRecord WHERE iId=@kept", "@kept", kept).ToString());
        }

        [Fact]
        public void UnusedPhotosAreCleared()
        {
            Browser b = SignIn("75");
            string log = Start(b, "75");
            string unused = Pic(log, "0", 0), used = Pic(log, "0", -1);
            b.Get("/MobileVote/cp_list_new_h5.aspx");
            b.Post(new Dictionary<string, string>(), "btnPic");
            Assert.EndsWith("/MobileVote/cp_pic_edit_h5.aspx", b.Url.AbsolutePath);
            // Ticks the unused photo and clears it. Only the used photo's id may remain for the
            // log.
            b.Post(new Dictionary<string, string> { { "lstPic$0", unused } }, "btnOK");
            Assert.Equal(used, Sql.Run("SELECT GROUP_CONCAT(iId) FROM tEvaluationPicList WHERE iEvaluationLogId=@log", "@log", log).ToString());
        }

        [Fact]
        public void TheTickedRecordsArePublishedUnderATitle()
        {
            Browser b = SignIn("76");
            string log = Start(b, "76");
            string mine = Record(log, "76", "楼道有垃圾", 2, "", ""), other = Record(log, "76", "路灯不亮", 3, "", "");
            b.Get("/MobileVote/cp_audit_h5.aspx");
            // Publishing without a title is refused.
            b.Post(new Dictionary<string, string>(), "btnOK");
            Assert.Contains("发布标题不能为空", b.Html);

            // only this test's first record stays ticked
            Dictionary<string, string> form = Browser.Fields(b.Html);
            // Finds the checkbox name in the table row whose next cell shows this record's id.
            // Every other SelectCheckBox field is then removed from the form.
            string box = Regex.Match(b.Html, "name=\"([^\"]*SelectCheckBox)\"[^<]*</td><td>" + mine + "</td>").Groups[1].Value;
            foreach (string k in new List<string>(form.Keys))
                if (k.EndsWith("SelectCheckBox") && k != box) form.Remove(k);
            form["txtAuditTitle"] = "七六测评";
            form["btnOK"] = "x";
            // Posts the edited field set itself through b.Client, so the removed boxes are not
            // sent.
            string html = b.Read(b.Client.PostAsync(b.Url, new FormUrlEncodedContent(form)).Result);
            Assert.Contains("成功发布1个问题", html);
            // Only the ticked record gets the title. The other keeps an empty one, giving "七六测评|".
            Assert.Equal("七六测评|", Sql.Run("SELECT CONCAT_WS('|',a.tAuditTitle,o.tAuditTitle) FROM tEvaluationRecord a, tEvaluationRecord o WHERE a.iId=@mine AND o.iId=@other", "@mine", mine, "@other", other));
            // Publishing also moves the log to '初审通过'.
            Assert.Equal("初审通过", Sql.Run("SELECT tStatus FROM tEvaluationLog WHERE iId=@log", "@log", log));
        }

        [Fact]
        public void TheSummaryScoresEachTitleAndTheQueryListsItsRecords()
        {
            Browser b = SignIn("77");
            string log = Start(b, "77");
            // Titles group the records. 七月测评 has deductions 2 and 3, 八月测评 has 4, and "九月<复查>" has
            // 6, with angle brackets to check HTML encoding.
            Record(log, "77", "楼道有垃圾", 2, "", "七月测评");
            Record(log, "77", "路灯不亮", 3, "", "七月测评");
            Record(log, "77", "电梯故障", 4, "", "八月测评");
            Record(log, "77", "井盖缺失", 6, "", "九月<复查>");
            b.Get("/MobileVote/cp_summary_h5.aspx");
            // Columns after the title link are count, total deduction and score: 100 − 5 = 95
            // here, and 100 − 4 = 96 for 八月测评.
            Assert.Matches("七月测评</a></td><td>[^<]*</td><td>2</td><td>5</td><td>95</td>", b.Html);
            Assert.Matches("八月测评</a></td><td>[^<]*</td><td>1</td><td>4</td><td>96</td>", b.Html);
            // Follows the summary's own query link for 七月测评. The lookahead stops the match before
            // the closing quote.
            b.Get("/MobileVote/" + Regex.Match(b.Html, "cp_query_h5.aspx\\?title=[^']*(?='>七月)").Value);
            Assert.Contains("路灯不亮", b.Html);
            Assert.DoesNotContain("电梯故障", b.Html);
            Assert.Contains("得分：<b>95</b>", b.Html);
            b.Get("/MobileVote/cp_query_h5.aspx?title=" + Uri.EscapeDataString("九月<复查>"));
            // The title is shown HTML-encoded, and its score is 100 − 6 = 94.
            Assert.Contains("九月&lt;复查&gt;", b.Html);
            Assert.Contains("井盖缺失", b.Html);
            Assert.Contains("得分：<b>94</b>", b.Html);
        }

        // 整改查询 from the menu straight after signing in, before any other inspection page.
        [Fact]
        public void TheFixQueryOpensFromTheMenu()
        {
            // Sets everything up in one browser, then signs in afresh so that session has opened
            // no inspection page before the menu.
            string id = Record(Start(SignIn("79"), "79"), "79", "楼道有垃圾", 2, "", "七九测评");
            Browser b = Browser.MobileSignIn("79", "159770079");
            b.Get("/MobileVote/vote_index_h5.aspx?class=12");
            b.Get("/MobileVote/" + Regex.Match(b.Html, "cp_result_query_h5.aspx[^\"']*").Value);
            // The closing quote makes the id match exactly, so that, say, id 12 can't match a link
            // to 123.
            Assert.Contains("cp_result_add_h5.aspx?id=" + id + "\"", b.Html);
        }

        [Fact]
        public void AFixIsRecordedWithItsPhotosAndFoundByState()
        {
            Browser b = SignIn("78");
            string log = Start(b, "78");
            string id = Record(log, "78", "楼道有垃圾", 2, "", "七八测评");
            b.Get("/MobileVote/cp_result_query_h5.aspx");
            b.Get("/MobileVote/cp_result_add_h5.aspx?id=" + id);
            // The result box is filled in advance with the option name followed by "已整改".
            Assert.Contains("楼道有垃圾已整改", b.Html);
            b.Post(new Dictionary<string, string>(), "btnReturn");
            Assert.EndsWith("/MobileVote/cp_result_query_h5.aspx", b.Url.AbsolutePath);

            b.Get("/MobileVote/cp_result_add_h5.aspx?id=" + id);
            // btnAddPic leads to the fix photo page. There, two good photos are saved and the
            // unreadable third is refused.
            b.Post(new Dictionary<string, string>(), "btnAddPic");
            Assert.EndsWith("/MobileVote/cp_pic_result_h5.aspx", b.Url.AbsolutePath);
            b.Post(new Dictionary<string, string> { { "img", Photo } }, null);
            b.Post(new Dictionary<string, string> { { "img", Photo } }, null);
            b.Post(new Dictionary<string, string> { { "img", "data:image/png;base64,AAAA" } }, null);
            Assert.Contains("无法保存", b.Html);
            // Opened without an id, the add page is expected to show the same record as before.
            b.Get("/MobileVote/cp_result_add_h5.aspx");
            string first = Sql.Run("SELECT MIN(iId) FROM tEvaluationPicList WHERE iEvaluationRecordId=@id", "@id", id).ToString();
            string last = Sql.Run("SELECT MAX(iId) FROM tEvaluationPicList WHERE iEvaluationRecordId=@id", "@id", id).ToString();
            // Clicks the first photo's delete button. Only the later photo may remain, and the
            // NotEqual check confirms two photos really were saved.
            b.Post(new Dictionary<string, string>(), Regex.Match(b.Html, "name=\"([^\"]*btnDel)\"").Groups[1].Value);
            Assert.Equal(last, Sql.Run("SELECT GROUP_CONCAT(iId) FROM tEvaluationPicList WHERE iEvaluationRecordId=@id", "@id", id).ToString());
            Assert.NotEqual(first, last);

            b.Post(new Dictionary<string, string> { { "txtResult", "已清扫" } }, "btnAddResult");
            Assert.EndsWith("/MobileVote/cp_result_query_h5.aspx", b.Url.AbsolutePath);
            // Saving stores the text, the remaining photo id, a photo count of 1 and nResultState1
            // 1, then returns to the query page.
            Assert.Equal("已清扫|" + last + "|1|1", Sql.Run("SELECT CONCAT_WS('|',tResult,tResultPicList,nResultPicNum,nResultState1) FROM tEvaluationRecord WHERE iId=@id", "@id", id));
            // The default query no longer lists the fixed record. Choosing 待审核 lists it again, and
            // a fix-date range before today hides it.
            Assert.DoesNotContain("cp_result_add_h5.aspx?id=" + id + "\"", b.Html);
            b.Post(new Dictionary<string, string> { { "rblProcessed", "待审核" } }, "btnQuery");
            Assert.Contains("cp_result_add_h5.aspx?id=" + id + "\"", b.Html);
            b.Post(new Dictionary<string, string> { { "rblDate", "整改日期" }, { "txtCheckDateS", "2020-01-01" }, { "txtCheckDateE", "2020-01-31" } }, "btnQuery");
            Assert.DoesNotContain("cp_result_add_h5.aspx?id=" + id + "\"", b.Html);
        }
    }
}
