/*
 * End-to-end tests of the back office, driven through the Browser and Sql helpers. Each test seeds
 * admins, operators or buildings straight into MySQL. It then signs in through the login page by
 * reading its captcha picture and checks pages, redirects and database rows. Signing in needs a
 * set order: load the login page first, then fetch the picture with the same client, then post the
 * form.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using Xunit;

namespace WebVote.Tests
{
    public class BackOfficeTests
    {
        // The captcha as a person reads it: the 4-digit code drawn as imagecome.aspx draws it whose GIF equals the served one.
        static string ReadCode(byte[] gif)
        {
            // Tries 0000 to 9999 in turn. Each candidate is drawn and GIF-encoded, and the first
            // whose bytes equal the served picture is returned; for example, i=7 is tried as
            // "0007". A match needs the same font, size and encoder as the server uses. "none"
            // comes back when nothing matches.
            for (int i = 0; i < 10000; i++)
            {
                string code = i.ToString("D4");
                using (Font f = new Font("宋体", 11, FontStyle.Bold))
                using (Bitmap bmp = new Bitmap(40, 15, PixelFormat.Format32bppArgb))
                using (Graphics g = Graphics.FromImage(bmp))
                using (MemoryStream ms = new MemoryStream())
                {
                    g.FillRectangle(new SolidBrush(Color.White), new Rectangle(0, 0, 40, 15));
                    g.DrawString(code, f, new SolidBrush(Color.DarkRed), 2, 2);
                    bmp.Save(ms, ImageFormat.Gif);
                    if (ms.ToArray().SequenceEqual(gif)) return code;
                }
            }
            return "none";
        }

        // The login page with its code read; the browser's own client keeps the session cookie.
        static string OpenLogin(Browser b)
        {
            b.Get("/AboutAdmin/login.aspx");
            // A leading slash resolved against Browser.Root keeps only its scheme and host. The
            // same client is used so that the picture belongs to this browser's session.
            return ReadCode(b.Client.GetByteArrayAsync(new Uri(new Uri(Browser.Root), "/AboutAdmin/imagecome.aspx")).Result);
        }

        static Browser SignIn(string name, string password)
        {
            Browser b = new Browser();
            string code = OpenLogin(b);
            b.Post(new Dictionary<string, string> { { "username", name }, { "password", password }, { "check", code } }, "Button1");
            return b;
        }

        static void AddAdmin(string name, string password, int power, string channel)
        {
            // The INSERT ... SELECT ... WHERE NOT EXISTS does nothing when the name is taken. An
            // admin left from an earlier run therefore keeps its stored password, power and
            // channel.
            Sql.Run("INSERT INTO Admin_Infor(AdminName,AdminPassword,AdminPower,AdminChannel) SELECT @name,@pw,@power,@channel"
                + " FROM DUAL WHERE NOT EXISTS (SELECT 1 FROM Admin_Infor WHERE AdminName=@name)", "@name", name, "@pw", Sql.Md5(password), "@power", power, "@channel", channel);
        }

        // The administrator who sees every operator.
        static Browser SignInSystem()
        {
            // Power 2 with an empty channel: the tests below expect this level to see every menu
            // entry and every operator.
            AddAdmin("系统管理员", "sys-pw", 2, "");
            return SignIn("系统管理员", "sys-pw");
        }

        static string AddOperator(string name, string password, int valid, string district)
        {
            string md5 = Sql.Md5(password);
            // tUserPassword gets the middle 16 characters (from index 8) of the 32-character MD5
            // hex. As the tests use it, bIsValid -1 is listed as valid and 0 as invalid.
            Sql.Run("INSERT INTO tUser(tUserName,tPassword,tUserPassword,bIsValid,tUserDistrict,tNote) VALUES(@name,@md5,@md5s,@valid,@district,'操作员')",
                "@name", name, "@md5", md5, "@md5s", md5.Substring(8, 16), "@valid", valid, "@district", district);
            return Sql.Run("SELECT iId FROM tUser WHERE tUserName=@name", "@name", name).ToString();
        }

        static bool CommitteeSignIn(string name, string password)
        {
            Browser b = new Browser();
            b.Get("/WebVote/login.aspx");
            b.Post(new Dictionary<string, string> { { "username", name }, { "password", password } }, "LoginHavier");
            // Success is judged only by landing on /WebVote/index.aspx after the post.
            return b.Url.AbsolutePath.EndsWith("/WebVote/index.aspx");
        }

        [Fact]
        public void AdminSignsInWithTheDrawnCodeAndTheLoginIsRecorded()
        {
            AddAdmin("bo-admin1", "pw1", 2, "");
            Browser b = SignIn("bo-admin1", "pw1");
            Assert.EndsWith("/AboutAdmin/mainboard.aspx", b.Url.AbsolutePath);
            Assert.Contains("menu.aspx", b.Html);
            // The login must stamp exactly one row for this admin with the loopback IP and a time
            // within the last five minutes.
            Assert.Equal(1L, Convert.ToInt64(Sql.Run("SELECT COUNT(*) FROM Admin_Infor WHERE AdminName='bo-admin1' AND AdminLastLoginIP='127.0.0.1' AND AdminLastLogin > NOW() - INTERVAL 5 MINUTE")));
        }

        [Fact]
        public void WrongCodeOrPasswordStaysOnLogin()
        {
            AddAdmin("bo-admin2", "pw2", 2, "");
            Browser b = new Browser();
            string code = OpenLogin(b);
            // The wrong code is one above the right one and wraps past 9999; for example, code
            // 0412 gives 0413 and 9999 gives 0000.
            string wrong = ((int.Parse(code) + 1) % 10000).ToString("D4");
            b.Post(new Dictionary<string, string> { { "username", "bo-admin2" }, { "password", "pw2" }, { "check", wrong } }, "Button1");
            Assert.Contains("验证码输入错误", b.Html);
            b = new Browser();
            code = OpenLogin(b);
            b.Post(new Dictionary<string, string> { { "username", "bo-admin2" }, { "password", "nope" }, { "check", code } }, "Button1");
            // With the right code and a wrong password the page stays on login without the code
            // message, which shows that the code check passed.
            Assert.EndsWith("/AboutAdmin/login.aspx", b.Url.AbsolutePath);
            Assert.DoesNotContain("验证码输入错误", b.Html);
            // a code serves one try, and without the picture there is none
            b.Post(new Dictionary<string, string> { { "username", "bo-admin2" }, { "password", "pw2" }, { "check", code } }, "Button1");
            Assert.Contains("验证码输入错误", b.Html);
            b = new Browser();
            b.Get("/AboutAdmin/login.aspx");
            b.Post(new Dictionary<string, string> { { "username", "bo-admin2" }, { "password", "pw2" }, { "check", "" } }, "Button1");
            Assert.Contains("验证码输入错误", b.Html);
        }

        [Fact]
        public void MenuListsTheEntriesOfThePowerOrChannelList()
        {
            AddAdmin("bo-admin3", "pw3", 2, "");
            // Power 1 with channel 0201 gets a shorter menu that lists operators but leaves out
            // the admin password page that power 2 shows.
            AddAdmin("bo-admin4", "pw4", 1, "0201");
            Browser all = SignIn("bo-admin3", "pw3");
            all.Get("/AboutAdmin/menu.aspx");
            Assert.Contains("修改管理员密码", all.Html);
            Browser some = SignIn("bo-admin4", "pw4");
            some.Get("/AboutAdmin/menu.aspx");
            Assert.Contains("操作员列表", some.Html);
            Assert.DoesNotContain("修改管理员密码", some.Html);
            some.Get("/AboutAdmin/main.aspx");
            Assert.Contains("欢迎使用后台管理", some.Html);
        }

        [Fact]
        public void PagesWithoutSigningInOrAfterLogoutGoToLogin()
        {
            Browser b = new Browser();
            b.Get("/AboutAdmin/AdminUser/admin_User.aspx");
            Assert.EndsWith("/AboutAdmin/login.aspx", b.Url.AbsolutePath);
            b.Get("/AboutAdmin/Admin/admin_passedit.aspx");
            Assert.EndsWith("/AboutAdmin/login.aspx", b.Url.AbsolutePath);
            AddAdmin("bo-admin5", "pw5", 2, "");
            b = SignIn("bo-admin5", "pw5");
            // Once logged out, the same browser's session no longer opens the menu.
            b.Get("/AboutAdmin/logout.aspx");
            Assert.EndsWith("/AboutAdmin/login.aspx", b.Url.AbsolutePath);
            b.Get("/AboutAdmin/menu.aspx");
            Assert.EndsWith("/AboutAdmin/login.aspx", b.Url.AbsolutePath);
        }

        [Theory]
        [InlineData("bo-admin6", "Admin/admin_passedit.aspx")]
        [InlineData("bo-admin7", "AdminUser/admin_User_passedit.aspx")]
        public void ChangedPasswordSignsInAndWrongOldOneIsRefused(string name, string page)
        {
            AddAdmin(name, "old", 2, "");
            Browser b = SignIn(name, "old");
            b.Get("/AboutAdmin/" + page);
            // The page HTML is kept and restored so that the second post is made from the original
            // form and not from the error reply.
            string form = b.Html;
            b.Post(new Dictionary<string, string> { { "wordo", "bad" }, { "wordn", "new" }, { "wordnr", "new" } }, "Button1");
            Assert.Contains("旧密码输入错误", b.Html);
            b.Html = form;
            b.Post(new Dictionary<string, string> { { "wordo", "old" }, { "wordn", "new" }, { "wordnr", "new" } }, "Button1");
            Assert.Contains("密码修改成功", b.Html);
            Assert.EndsWith("/AboutAdmin/mainboard.aspx", SignIn(name, "new").Url.AbsolutePath);
        }

        [Fact]
        public void OperatorListShowsValidOrInvalidOnesOfTheAdminsDistrictAndExports()
        {
            AddOperator("bo-op1", "p", -1, "");
            AddOperator("bo-op2", "p", 0, "");
            // bo-op3's district holds the name of admin bo-区 between asterisks, which is what
            // later lets that admin see it.
            AddOperator("bo-op3", "p", -1, "*bo-区*");
            Browser b = SignInSystem();
            b.Get("/AboutAdmin/AdminUser/admin_User.aspx");
            Assert.Contains("bo-op1", b.Html);
            Assert.DoesNotContain("bo-op2", b.Html);
            // Imitates the auto-postback of the second radio item (value 0), which switches the
            // list to invalid operators.
            b.Post(new Dictionary<string, string> { { "rblIsValid", "0" }, { "__EVENTTARGET", "rblIsValid$1" } }, null);
            Assert.Contains("bo-op2", b.Html);
            Assert.DoesNotContain("bo-op1", b.Html);
            string file = "../../src/UserList/名单.xlsx";   // from tests/bin
            // The file is deleted first so that the zip opened below can only be the export just
            // made.
            File.Delete(file);
            b.Post(new Dictionary<string, string>(), "btnOutput");
            using (ZipArchive zip = ZipFile.OpenRead(file))
            {
                // An .xlsx is a zip of XML parts, so joining the text of every entry lets a plain
                // substring search find the names.
                string text = string.Concat(zip.Entries.Select(e => new StreamReader(e.Open()).ReadToEnd()));
                Assert.Contains("bo-op1", text);
                Assert.DoesNotContain("bo-op2", text);
            }
            AddAdmin("bo-区", "pw", 1, "");
            // A power-1 admin sees only operators whose district contains his name between
            // asterisks, so bo-op1 with an empty district is hidden.
            b = SignIn("bo-区", "pw");
            b.Get("/AboutAdmin/AdminUser/admin_User.aspx");
            Assert.Contains("bo-op3", b.Html);
            Assert.DoesNotContain("bo-op1", b.Html);
        }

        [Fact]
        public void AddedOperatorSignsInOnTheCommitteeSiteAndHisNameIsTaken()
        {
            Browser b = SignInSystem();
            b.Get("/AboutAdmin/AdminUser/admin_User_add.aspx");
            string form = b.Html;
            Dictionary<string, string> fields = new Dictionary<string, string> { { "tUserName", "bo-op4" }, { "tPassword", "op4pw" },
                { "tNote", "新操作员" }, { "tUserEmail", "op4@example.com" }, { "tMobile", "13700000004" }, { "nUserPower", "1" } };
            b.Post(fields, "Button1");
            Assert.Contains("操作员添加成功", b.Html);
            Assert.True(CommitteeSignIn("bo-op4", "op4pw"));
            b.Html = form;
            b.Post(fields, "Button1");
            Assert.Contains("此操作员登录名已经存在", b.Html);
            // Exactly one bo-op4 row must have a non-null tPasswordTip other than the plain
            // password. A NULL tip is not counted.
            Assert.Equal(1L, Convert.ToInt64(Sql.Run("SELECT COUNT(*) FROM tUser WHERE tUserName='bo-op4' AND tPasswordTip<>'op4pw'")));
        }

        [Fact]
        public void EditedOperatorKeepsOrChangesHisCommitteePassword()
        {
            Sql.Run("INSERT INTO tBuilding(tCode,tName) VALUES('bo1','后台楼盘一')");
            string id = AddOperator("bo-op5", "op5pw", -1, "");
            Browser b = SignInSystem();
            b.Get("/AboutAdmin/AdminUser/admin_User_edit.aspx?id=" + id);
            // ddlBuilding is posted by building name, and the row then holds its code bo1.
            // WebModelList$0 ticks the first module box, and rblIsValid 0 marks the operator
            // invalid.
            b.Post(new Dictionary<string, string> { { "tMobile", "13700000005" }, { "ddlBuilding", "后台楼盘一" }, { "WebModelList$0", "业委会信息管理" },
                { "rblIsValid", "0" } }, "Button1");
            Assert.EndsWith("/AboutAdmin/AdminUser/admin_User.aspx", b.Url.AbsolutePath);
            Assert.Equal("13700000005 bo1 业委会信息管理 0", Sql.Run("SELECT CONCAT_WS(' ',tMobile,tBuildingCode,tUserWebModel,bIsValid) FROM tUser WHERE iId=@id", "@id", id));
            // No password field was posted, so the old committee password still works, even with
            // bIsValid now 0.
            Assert.True(CommitteeSignIn("bo-op5", "op5pw"));
            b.Get("/AboutAdmin/AdminUser/admin_User_edit.aspx?id=" + id);
            Assert.Contains("13700000005", b.Html);
            // Only tPassword is posted, over the freshly loaded edit page. The new password then
            // works, the old one is refused, and tPasswordTip is emptied.
            b.Post(new Dictionary<string, string> { { "tPassword", "op5new" } }, "Button1");
            Assert.True(CommitteeSignIn("bo-op5", "op5new"));
            Assert.False(CommitteeSignIn("bo-op5", "op5pw"));
            Assert.Equal("", Sql.Run("SELECT tPasswordTip FROM tUser WHERE iId=@id", "@id", id));
        }

        [Fact]
        public void RightsPagesOpenAndTheTickedBuildingsAreKept()
        {
            Sql.Run("INSERT INTO tBuilding(tCode,tName) VALUES('bo2','后台楼盘二'),('bo3','后台楼盘三')");
            string id = AddOperator("bo-op6", "p", -1, "");
            Browser b = SignInSystem();
            b.Get("/AboutAdmin/AdminUser/admin_User_edit.aspx?id=" + id);
            b.Post(new Dictionary<string, string>(), "btnRight");
            Assert.Contains("后台楼盘三", b.Html);
            // Takes the first name ending in SelectCheckBox that has 后台楼盘二 later on the same line.
            // [^\n] stops at line ends even in Singleline mode, so this is the box in that
            // building's row.
            string box = Regex.Match(b.Html, "name=\"([^\"]*SelectCheckBox)\"[^\\n]*?后台楼盘二", RegexOptions.Singleline).Groups[1].Value;
            b.Post(new Dictionary<string, string> { { box, "on" } }, "Button1");
            Assert.EndsWith("/AboutAdmin/AdminUser/admin_User_edit.aspx", b.Url.AbsolutePath);
            // Ticking one building stores its name between asterisks in the operator's district.
            Assert.Equal("*后台楼盘二*", Sql.Run("SELECT tUserDistrict FROM tUser WHERE iId=@id", "@id", id));
            b.Get("/AboutAdmin/AdminUser/admin_User_right.aspx?model=cp&id=" + id);
            // The cp rights page counts the one chosen record, and the region page lists no
            // records for this operator.
            Assert.Contains("被选定记录：1", b.Html);
            b.Get("/AboutAdmin/AdminUser/admin_User_region.aspx?id=" + id);
            Assert.Contains("总记录： 0", b.Html);
        }

        [Fact]
        public void DeletedOperatorIsGone()
        {
            string id = AddOperator("bo-op7", "p", -1, "");
            Browser b = SignInSystem();
            b.Get("/AboutAdmin/AdminUser/admin_user_del.aspx?id=" + id);
            Assert.Contains("删除成功", b.Html);
            Assert.Equal(0L, Convert.ToInt64(Sql.Run("SELECT COUNT(*) FROM tUser WHERE iId=@id", "@id", id)));
        }

        [Fact]
        public void AnotherAdminReachesOnlyTheOperatorsOfHisList()
        {
            string mine = AddOperator("bo-op8", "p", -1, "*bo-区3*");
            string other = AddOperator("bo-op9", "p", -1, "");
            AddAdmin("bo-区3", "pw", 1, "");
            Browser b = SignIn("bo-区3", "pw");
            // Each operator page opened with an id outside this admin's list sends him to login.
            // The count below checks that the delete page left that row in place.
            foreach (string page in new[] { "admin_User_edit.aspx?id=", "admin_User_right.aspx?model=cp&id=", "admin_User_region.aspx?id=", "admin_user_del.aspx?id=" })
            {
                b.Get("/AboutAdmin/AdminUser/" + page + other);
                Assert.EndsWith("/AboutAdmin/login.aspx", b.Url.AbsolutePath);
            }
            Assert.Equal(1L, Convert.ToInt64(Sql.Run("SELECT COUNT(*) FROM tUser WHERE iId=@id", "@id", other)));
            // An operator inside his list opens for editing and can be deleted.
            b.Get("/AboutAdmin/AdminUser/admin_User_edit.aspx?id=" + mine);
            Assert.Contains("bo-op8", b.Html);
            b.Get("/AboutAdmin/AdminUser/admin_user_del.aspx?id=" + mine);
            Assert.Contains("删除成功", b.Html);
        }
    }
}
