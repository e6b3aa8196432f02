/*
 * Covers repair requests on the owners' mobile pages: reporting, reporting for another owner,
 * replies and closing with a rating, and photo, video and audio attachments. Each test seeds
 * owners of its own building code (81 to 86) and requests through Sql, then signs in with the
 * local SignIn helper, which opens a repair page so the session holds the owner's details.
 * Attachments are checked by fetching the stored path through Served, with no session, and
 * comparing the bytes.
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
    // Repair requests on the owners' mobile site (MobileVote/repair_*_h5).
    public class RepairTests
    {
        /// <summary>
        /// A base64 PNG data URL, posted in the img field as the page's camera capture would post
        /// it.
        /// </summary>
        const string Photo = "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAAQAAAAECAIAAAAmkwkpAAAAEElEQVR4nGM4IScHRwzEcQCxYxBBO0tjggAAAABJRU5ErkJggg==";
        /// <summary>
        /// Today's date in yyyy-MM-dd, the name of the day's folder that saved photos go into.
        /// </summary>
        static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");

        // An owner of building `code` (修缮小区<code>); his mobile is 1390<code><n>.
        static string Owner(string code, string n, string name, string unit, string relation, string kind, int manager)
        {
            // The mobile is 1390 followed by the code and n, so Owner("81", "2", ...) gives
            // 1390812, the manager that test signs in as; every seeded owner has power 1.
            Sql.Run("INSERT INTO tOwner(tName,tMobile,tPassword,tBuildingCode,tBuilding,tUnitNo,tRelation,tKind,bManager,nUserPower) VALUES(@name,"
                + "CONCAT('1390',@c,@n),'pw',@c,CONCAT('修缮小区',@c),@unit,@relation,@kind,@manager,1)",
                "@name", name, "@c", code, "@n", n, "@unit", unit, "@relation", relation, "@kind", kind, "@manager", manager);
            // Returns the mobile, which SignIn uses as the login name.
            return "1390" + code + n;
        }

        static string Request(string code, string name, string content)
        {
            // Requests created here always carry unit 9-909 and one fixed mobile, whoever the
            // creator is.
            Sql.Run("INSERT INTO tRepairRequest(tBuildingCode,tBuilding,tUnitNo,tContent,tCreateOper,dCreateDate,tMobile) VALUES(@c,"
                + "CONCAT('修缮小区',@c),'9-909',@content,@name,NOW(),'13912345678')", "@c", code, "@content", content, "@name", name);
            // MAX over the whole table returns the row just inserted only while nothing else
            // inserts in between.
            return Sql.Run("SELECT MAX(iId) FROM tRepairRequest").ToString();
        }

        // Signs in on the phone and opens the repair page, which keeps the owner's name and relation in the session.
        static Browser SignIn(string mobile, string page)
        {
            // An empty building code is passed to the sign-in helper; the owner is found by mobile
            // alone.
            Browser b = Browser.MobileSignIn("", mobile);
            b.Get("/MobileVote/" + page);
            return b;
        }

        static string Send(Browser b, string path, HttpContent content)
        {
            // The content is posted as is, without form fields, to a page resolved against the
            // current address; the response becomes the browser's current page, so b.Html holds it
            // afterwards.
            return b.Read(b.Client.PostAsync(new Uri(b.Url, path), content).Result);
        }

        static byte[] Served(string link)
        {
            // A new HttpClient carries no cookies, so this proves the file is served without a
            // session; ../RepairPic links resolve from MobileVote to the site root.
            return new HttpClient().GetByteArrayAsync(new Uri(new Uri(Browser.Root + "/MobileVote/"), link)).Result;
        }

        [Fact]
        public void OwnerReportsARepairAndSeesHisOpenRequests()
        {
            string mobile = Owner("81", "1", "王五", "1-101", "本人", "业主", 0);
            Owner("81", "2", "管理员81", "1-102", "本人", "业主", -1);
            Request("81", "赵六", "邻居的报修");
            Browser b = SignIn(mobile, "repair_request_h5.aspx");
            Assert.Contains("修缮小区81", b.Html);
            Assert.Contains("1-101", b.Html);
            // An empty description is refused with 维修内容不能为空 and nothing is saved.
            b.Post(new Dictionary<string, string> { { "txtContent", "" } }, "btnOK");
            Assert.Contains("维修内容不能为空", b.Html);
            b.Post(new Dictionary<string, string> { { "txtContent", "厨房水管漏水" } }, "btnOK");
            Assert.Contains("厨房水管漏水", b.Html);
            // After saving, a plain owner's list holds only his own requests, not the neighbour's.
            Assert.DoesNotContain("邻居的报修", b.Html);
            // The row takes the creator name, unit and relation from the signed-in owner, with
            // status 新建.
            Assert.Equal("王五|1-101|本人|新建", Sql.Run("SELECT CONCAT_WS('|',tCreateOper,tUnitNo,tRelation,tStatus) FROM tRepairRequest WHERE tContent='厨房水管漏水'"));
            // a manager sees every request of the building
            Browser m = SignIn("1390812", "repair_request_h5.aspx");
            Assert.Contains("厨房水管漏水", m.Html);
            Assert.Contains("邻居的报修", m.Html);
        }

        [Fact]
        public void StaffFindsAnOwnerAndReportsForHim()
        {
            string staff = Owner("82", "1", "物业甲", "", "物业", "物业", 0);
            Owner("82", "2", "钱七", "2-202", "家属", "业主", 0);
            Browser b = SignIn(staff, "repair_applicate_h5.aspx");
            // A query with both unit and name empty is refused with a message.
            b.Post(new Dictionary<string, string>(), "btnQuery");
            Assert.Contains("栋室号和姓名不能同时为空", b.Html);
            b.Post(new Dictionary<string, string> { { "txtUnitNoQ", "2-202" } }, "btnQuery");
            // The owner's id is read from the radio list the unit query produces.
            string id = Regex.Match(b.Html, "name=\"rblOwner\" value=\"(\\d+)\"").Groups[1].Value;
            Assert.Contains("2-202 钱七", b.Html);
            // Choosing the owner imitates the radio list's automatic postback via __EVENTTARGET.
            b.Post(new Dictionary<string, string> { { "rblOwner", id }, { "__EVENTTARGET", "rblOwner$0" } }, null);
            b.Post(new Dictionary<string, string> { { "txtContent", "门锁坏了" } }, "btnOK");
            Assert.Contains("门锁坏了", b.Html);
            // The saved request takes the chosen owner's name, unit, mobile 1390822 and relation,
            // not the staff member's.
            Assert.Equal("钱七|2-202|1390822|家属", Sql.Run("SELECT CONCAT_WS('|',tCreateOper,tUnitNo,tMobile,tRelation) FROM tRepairRequest WHERE tContent='门锁坏了'"));
        }

        [Fact]
        public void RepliesInTheLogAndOnlyTheOwnerClosesWithARating()
        {
            string mobile = Owner("83", "1", "孙八", "3-303", "本人", "业主", 0);
            Owner("83", "2", "周九", "3-304", "本人", "业主", 0);
            string id = Request("83", "孙八", "电梯异响");
            Browser other = SignIn("1390832", "repair_detail_h5.aspx?repairrequestid=" + id);
            Assert.Contains("电梯异响", other.Html);
            // Another owner of the building can read the request but gets no close button.
            Assert.DoesNotContain("btnClose", other.Html);

            Browser b = SignIn(mobile, "repair_request_h5.aspx");
            b.Get("/MobileVote/repair_detail_h5.aspx?repairrequestid=" + id);
            // An empty reply is refused with 回复内容不能为空.
            b.Post(new Dictionary<string, string> { { "txtReply", "" } }, "btnOK");
            Assert.Contains("回复内容不能为空", b.Html);
            b.Post(new Dictionary<string, string> { { "txtReply", "请明天上午来修" } }, "btnOK");
            Assert.Contains("请明天上午来修", b.Html);
            // btnClose opens the rating choice, and btnConfirm saves it and returns to the list.
            b.Post(new Dictionary<string, string>(), "btnClose");
            b.Post(new Dictionary<string, string> { { "rblScore", "满意" } }, "btnConfirm");
            Assert.EndsWith("/MobileVote/repair_request_h5.aspx", b.Url.AbsolutePath);
            // Closing sets the status to 完成 and stores the chosen rating.
            Assert.Equal("完成|满意", Sql.Run("SELECT CONCAT_WS('|',tStatus,tScore) FROM tRepairRequest WHERE iId=@id", "@id", id));
            b.Get("/MobileVote/repair_detail_h5.aspx?repairrequestid=" + id);
            Assert.Contains("报修单已完成，得分：满意", b.Html);
            // A closed request shows its final rating and no longer offers a reply box.
            Assert.DoesNotContain("txtReply", b.Html);
        }

        [Fact]
        public void PhotoVideoAndRecordingAreSavedAndShownInTheLog()
        {
            string mobile = Owner("84", "1", "吴十", "4-404", "本人", "业主", 0);
            string id = Request("84", "吴十", "墙面渗水");
            Browser b = SignIn(mobile, "repair_request_h5.aspx");
            string detail = "/MobileVote/repair_detail_h5.aspx?repairrequestid=" + id;
            b.Get(detail);
            b.Post(new Dictionary<string, string>(), "btnPic");
            Assert.EndsWith("/MobileVote/repair_pic_h5.aspx", b.Url.AbsolutePath);
            b.Post(new Dictionary<string, string> { { "img", Photo } }, null);
            string pic = Sql.Run("SELECT tPicPath FROM tRepairPicList WHERE iRepairRequestId=@id", "@id", id).ToString();
            // The photo is saved under the day's folder, named from the request id, img and a
            // 14-digit stamp, with a .jpg extension.
            Assert.Matches("^\\.\\./RepairPic/" + Today + "/" + id + "_img[0-9]{14}\\.jpg$", pic);
            Assert.Equal(0xD8, Served(pic)[1]);
            b.Get("/MobileVote/repair_pic_disp_h5.aspx?picfile=" + pic);
            Assert.Contains("src=\"" + pic + "\"", b.Html);

            b.Get(detail);
            Assert.Contains("repair_pic_disp_h5.aspx?picfile=" + pic, b.Html);
            b.Post(new Dictionary<string, string>(), "btnVedio");
            // A 10,500,000-byte file leaves the browser on the video page.
            b.PostFile("btnUpload", "FileUpload1", "v.mp4", new byte[10500000]);
            Assert.EndsWith("/MobileVote/repair_video_h5.aspx", b.Url.AbsolutePath);
            // A file that is not mp4 or mov is refused with a message.
            b.PostFile("btnUpload", "FileUpload1", "说明.txt", Encoding.ASCII.GetBytes("text"));
            Assert.Contains("只能上传mp4或mov视频", b.Html);
            b.PostFile("btnUpload", "FileUpload1", "v.mp4", Encoding.ASCII.GetBytes("mp4 video"));
            // The saved video's address is read from the page's source tag and fetched to compare
            // bytes.
            string video = Regex.Match(b.Html, "<source src='([^']+)' type='video/mp4'>").Groups[1].Value;
            Assert.Equal("mp4 video", Encoding.ASCII.GetString(Served(video)));

            b.Post(new Dictionary<string, string>(), "btnRecorder");
            Assert.EndsWith("/MobileVote/repair_audio_h5.aspx", b.Url.AbsolutePath);
            // The recording is sent as the raw body of the audio page's request.
            Send(b, "repair_audio_h5.aspx", new ByteArrayContent(Encoding.ASCII.GetBytes("recorded audio")));
            string audio = Regex.Match(b.Html, "<source src='([^']+)' type='audio/mp3'>").Groups[1].Value;
            Assert.Equal("recorded audio", Encoding.ASCII.GetString(Served(audio)));
            // Photo, video and recording are all rows of tRepairPicList, so the request has three.
            Assert.Equal("3", Sql.Run("SELECT COUNT(*) FROM tRepairPicList WHERE iRepairRequestId=@id", "@id", id).ToString());
        }

        // The day's first photo or recording, before anything made the day's folder; a photo that can't be read is said so.
        [Fact]
        public void TheDaysFirstPhotoAndRecordingAreKept()
        {
            string mobile = Owner("85", "1", "郑一", "5-505", "本人", "业主", 0);
            string id = Request("85", "郑一", "屋顶漏雨");
            Browser b = SignIn(mobile, "repair_request_h5.aspx");
            b.Get("/MobileVote/repair_detail_h5.aspx?repairrequestid=" + id);
            string folder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../src/RepairPic/");
            // Deleting the day's folder and its small counterpart makes the next save create them
            // itself.
            foreach (string day in new[] { folder + Today, folder + "small/" + Today })
                if (Directory.Exists(day)) Directory.Delete(day, true);
            b.Get("/MobileVote/repair_pic_h5.aspx");
            b.Post(new Dictionary<string, string> { { "img", Photo } }, null);
            Assert.Equal(0xD8, Served(Sql.Run("SELECT tPicPath FROM tRepairPicList WHERE iRepairRequestId=@id", "@id", id).ToString())[1]);
            // Data that cannot be read as a picture is answered with 无法保存 instead of a saved row.
            b.Post(new Dictionary<string, string> { { "img", "data:image/png;base64,AAAA" } }, null);
            Assert.Contains("无法保存", b.Html);

            // The folder is deleted again so the recording is the first file saved that day.
            Directory.Delete(folder + Today, true);
            Send(b, "repair_audio_h5.aspx", new ByteArrayContent(Encoding.ASCII.GetBytes("first audio")));
            string audio = Regex.Match(b.Html, "<source src='([^']+)' type='audio/mp3'>").Groups[1].Value;
            Assert.Equal("first audio", Encoding.ASCII.GetString(Served(audio)));
        }

        // An owner who opens his request from its link, with no list page before it, replies and closes it.
        [Fact]
        public void FromALinkTheOwnerRepliesAndClosesAndAVisitorSeesTheClosedRequest()
        {
            string mobile = Owner("86", "1", "冯二", "6-606", "本人", "业主", 0);
            string id = Request("86", "冯二", "路灯不亮");
            Browser visitor = new Browser();
            // A visitor who has not signed in can read a request from its link.
            visitor.Get("/MobileVote/repair_detail_h5.aspx?repairrequestid=" + id);
            Assert.Contains("路灯不亮", visitor.Html);

            // The owner lands on the menu, not the repair list, so no list page precedes the
            // detail page.
            Browser b = SignIn(mobile, "vote_index_h5.aspx?class=21");
            b.Get("/MobileVote/repair_detail_h5.aspx?repairrequestid=" + id);
            b.Post(new Dictionary<string, string> { { "txtReply", "今晚能修好吗" } }, "btnOK");
            Assert.Contains("今晚能修好吗", b.Html);
            b.Post(new Dictionary<string, string>(), "btnClose");
            b.Post(new Dictionary<string, string> { { "rblScore", "满意" } }, "btnConfirm");
            // With no list page to return to, confirming the rating ends with window.close()
            // instead of a redirect.
            Assert.Contains("window.close()", b.Html);
            Assert.Equal("完成|满意", Sql.Run("SELECT CONCAT_WS('|',tStatus,tScore) FROM tRepairRequest WHERE iId=@id", "@id", id));

            visitor.Get("/MobileVote/repair_detail_h5.aspx?repairrequestid=" + id);
            // The visitor then sees the closed status, rating and the owner's reply.
            Assert.Contains("报修单已完成，得分：满意", visitor.Html);
            Assert.Contains("今晚能修好吗", visitor.Html);
        }
    }
}
