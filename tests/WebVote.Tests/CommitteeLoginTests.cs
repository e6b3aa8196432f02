/*
 * Drives the WebVote login page from end to end. Each test seeds an account through Sql, signs in
 * with SignIn, then checks where the browser lands and what the page shows. A system user and an
 * owner signing in by mobile number both land on index.aspx, with menus that differ by power. A
 * wrong or empty password lands on logine.aspx, and after logout index.aspx bounces back to
 * login.aspx.
 */
using System.Collections.Generic;
using System.Net.Http;
using Xunit;

namespace WebVote.Tests
{
    public class CommitteeLoginTests
    {
        /// <summary>
        /// Gets the login page first, then posts the name and password as a click on the
        /// LoginHavier button. The returned browser keeps the session cookie for later requests.
        /// </summary>
        static Browser SignIn(string name, string password)
        {
            Browser b = new Browser();
            b.Get("/WebVote/login.aspx");
            b.Post(new Dictionary<string, string> { { "username", name }, { "password", password } }, "LoginHavier");
            return b;
        }

        [Fact]
        public void SystemUserLandsOnHomeWithNoteAndFullMenu()
        {
            Sql.AddUser("clerk1", "secret1", 1, "文员甲");
            Browser b = SignIn("clerk1", "secret1");
            Assert.EndsWith("/WebVote/index.aspx", b.Url.AbsolutePath);
            Assert.Contains("文员甲", b.Html);
            // Only this user's menu carries the unit list page; the owner test below asserts its
            // absence.
            Assert.Contains("vote_unitnolist.aspx", b.Html);
            // the home page's first visit through a proxy that names itself only
            HttpRequestMessage get = new HttpRequestMessage(HttpMethod.Get, b.Url);
            // Sends the session cookie by hand on a client with cookies turned off, so the request
            // carries only that cookie and the Via header. The user's name must still appear.
            get.Headers.Add("Cookie", "ASP.NET_SessionId=" + b.Handler.CookieContainer.GetCookies(b.Url)["ASP.NET_SessionId"].Value);
            get.Headers.Add("Via", "1.1 proxy");
            Assert.Contains("文员甲", new HttpClient(new HttpClientHandler { UseCookies = false }).SendAsync(get).Result.Content.ReadAsStringAsync().Result);
        }

        [Fact]
        public void OwnerSignsInAndSeesTheMenuOfHisPower()
        {
            Sql.AddOwner("李四", "13900000002", "pw2", "业主");
            Browser b = SignIn("13900000002", "pw2");
            Assert.EndsWith("/WebVote/index.aspx", b.Url.AbsolutePath);
            Assert.Contains("vote_ownerlist_add.aspx", b.Html);
            Assert.DoesNotContain("vote_unitnolist.aspx", b.Html);
        }

        [Theory]
        [InlineData("clerk2", "wrong")]
        [InlineData("clerk4", "")]
        public void WrongOrEmptyPasswordGoesToLogine(string name, string password)
        {
            Sql.AddUser(name, "secret2", 2, "文员乙");
            Browser b = SignIn(name, password);
            // Both a wrong password and an empty one must land on the failure page with its
            // message.
            Assert.EndsWith("/WebVote/logine.aspx", b.Url.AbsolutePath);
            Assert.Contains("登录失败", b.Html);
        }

        [Fact]
        public void LogoutEndsTheSession()
        {
            Sql.AddUser("clerk3", "secret3", 2, "文员丙");
            Browser b = SignIn("clerk3", "secret3");
            Assert.EndsWith("/WebVote/index.aspx", b.Url.AbsolutePath);
            b.Get("/WebVote/logout.aspx");
            Assert.EndsWith("/WebVote/login.aspx", b.Url.AbsolutePath);
            // After logout the old cookie no longer opens the home page.
            b.Get("/WebVote/index.aspx");
            Assert.EndsWith("/WebVote/login.aspx", b.Url.AbsolutePath);
        }
    }
}
