/*
 * Drives the running WebVote site in tests and seeds its MySQL database directly. Browser keeps
 * the last page's HTML and final URL, and its cookie container carries the session from one
 * request to the next. Post and PostFile rebuild the form from that stored HTML, so each must
 * follow a Get or an earlier post that returned the right page. Sql opens a new connection for
 * each statement, and its helpers insert users and owners with fixed building fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.RegularExpressions;
using MySqlConnector;

namespace WebVote.Tests
{
    // A browser for the started site: keeps cookies, follows redirects, posts forms back with their fields.
    public class Browser
    {
        /// <summary>
        /// The WEBVOTE_URL environment variable overrides the local default base address.
        /// </summary>
        public static readonly string Root = Environment.GetEnvironmentVariable("WEBVOTE_URL") ?? "http://127.0.0.1:8080";
        /// <summary>
        /// One cookie container per Browser, so a sign-in carries over to every later request this
        /// Browser makes.
        /// </summary>
        public readonly HttpClientHandler Handler = new HttpClientHandler { CookieContainer = new CookieContainer() };
        public readonly HttpClient Client;
        public string Html = "";
        public Uri Url;

        public Browser()
        {
            Client = new HttpClient(Handler);
        }

        public string Get(string path)
        {
            // Blocks on .Result; the path is resolved against Root, so a leading slash replaces
            // any path in Root.
            return Read(Client.GetAsync(new Uri(new Uri(Root), path)).Result);
        }

        public string Read(HttpResponseMessage response)
        {
            // With the handler following redirects, RequestMessage is the last request sent, so
            // Url is the page that was actually shown and later form actions resolve against it.
            Url = response.RequestMessage.RequestUri;
            Html = response.Content.ReadAsStringAsync().Result;
            return Html;
        }

        // Posts the page's form: its current fields, the given ones (by control ID) and the clicked button.
        public string Post(Dictionary<string, string> fields, string button)
        {
            // Starts from the fields the page already holds, hidden ones included, so the supplied
            // values only add to or replace them.
            Dictionary<string, string> form = Fields(Html);
            foreach (KeyValuePair<string, string> f in fields)
                form[Name(f.Key)] = f.Value;
            // A submit button is only sent when clicked, so it goes in here under its posted name
            // with any value; null posts without a button.
            if (button != null) form[Name(button)] = "x";
            // Takes the first form's action attribute, decoded, and resolves it against the
            // current Url; an empty action posts back to the same page.
            string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            return Read(Client.PostAsync(new Uri(Url, action), new FormUrlEncodedContent(form)).Result);
        }

        // An owner signed in on the phone (MobileVote/vote_login_h5) with mobile and password.
        public static Browser MobileSignIn(string code, string mobile, string password = "pw")
        {
            Browser b = new Browser();
            // Loads the login page first so that Post has its form and fields to send back.
            b.Get("/MobileVote/vote_login_h5.aspx?code=" + code);
            b.Post(new Dictionary<string, string> { { "txtMobile", mobile }, { "txtPassword", password } }, "btnLogin");
            return b;
        }

        // Posts the page's form as multipart, with a chosen file in the input `field` and the clicked button.
        public string PostFile(string button, string field, string fileName, byte[] data)
        {
            // A random GUID makes the boundary unlikely to appear inside any field value or the
            // file bytes.
            string boundary = "----wv" + Guid.NewGuid().ToString("N");
            MemoryStream body = new MemoryStream();
            Action<string> w = s => { byte[] x = Encoding.UTF8.GetBytes(s); body.Write(x, 0, x.Length); };
            Dictionary<string, string> form = Fields(Html);
            form[Name(button)] = "x";
            foreach (KeyValuePair<string, string> f in form)
                w("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + f.Key + "\"\r\n\r\n" + f.Value + "\r\n");
            w("--" + boundary + "\r\nContent-Disposition: form-data; name=\"" + field + "\"; filename=\"" + fileName + "\"\r\nContent-Type: application/octet-stream\r\n\r\n");
            body.Write(data, 0, data.Length);
            // The closing boundary has a trailing "--", and the CRLF before it ends the file's
            // bytes.
            w("\r\n--" + boundary + "--\r\n");
            ByteArrayContent content = new ByteArrayContent(body.ToArray());
            // Set without validation so the header keeps the boundary exactly as written in the
            // body.
            content.Headers.TryAddWithoutValidation("Content-Type", "multipart/form-data; boundary=" + boundary);
            string action = WebUtility.HtmlDecode(Regex.Match(Html, "<form[^>]*action=\"([^\"]*)\"").Groups[1].Value);
            return Read(Client.PostAsync(new Uri(Url, action), content).Result);
        }

        // A control's posted name: the name that equals the ID or ends with $ID.
        string Name(string id)
        {
            // The first name in the page that matches wins; for ID txtMobile, a name such as
            // a$b$txtMobile matches.
            foreach (Match m in Regex.Matches(Html, "name=\"([^\"]+)\""))
            {
                string n = m.Groups[1].Value;
                if (n == id || n.EndsWith("$" + id)) return n;
            }
            // When nothing matches, the ID itself is used as the name.
            return id;
        }

        static string Attr(string tag, string name)
        {
            // The leading \s keeps a name such as value from matching inside data-value.
            Match m = Regex.Match(tag, "\\s" + name + "=\"([^\"]*)\"");
            return m.Success ? WebUtility.HtmlDecode(m.Groups[1].Value) : null;
        }

        // The fields a browser sends: inputs with values, checked boxes, selected options, text areas.
        public static Dictionary<string, string> Fields(string html)
        {
            Dictionary<string, string> form = new Dictionary<string, string>();
            foreach (Match m in Regex.Matches(html, "<input[^>]*>"))
            {
                string tag = m.Value, name = Attr(tag, "name"), type = Attr(tag, "type") ?? "text";
                if (name == null || type == "submit" || type == "button" || type == "image" || type == "file") continue;
                // Unchecked boxes and radios are not sent; a checked box with no value sends "on".
                if ((type == "checkbox" || type == "radio") && !tag.Contains("checked")) continue;
                form[name] = Attr(tag, "value") ?? (type == "checkbox" ? "on" : "");
            }
            foreach (Match m in Regex.Matches(html, "<select([^>]*)>(.*?)</select>", RegexOptions.Singleline))
            {
                string name = Attr(m.Groups[1].Value, "name");
                MatchCollection options = Regex.Matches(m.Groups[2].Value, "<option[^>]*>");
                if (name == null || options.Count == 0) continue;
                // With no option marked selected, the first option's value is posted; when several
                // are marked, the last one wins.
                string value = Attr(options[0].Value, "value");
                foreach (Match o in options)
                    if (o.Value.Contains("selected")) value = Attr(o.Value, "value");
                form[name] = value;
            }
            foreach (Match m in Regex.Matches(html, "<textarea([^>]*)>(.*?)</textarea>", RegexOptions.Singleline))
                form[Attr(m.Groups[1].Value, "name")] = WebUtility.HtmlDecode(m.Groups[2].Value.TrimStart('\r', '\n'));
            return form;
        }
    }

    // Rows that a test needs, straight into the site's database.
    public static class Sql
    {
        const string Connection = "Server=127.0.0.1;Database=webvote;User ID=webvote;Password=webvote;CharacterSet=utf8mb4;TreatTinyAsBoolean=false";

        // args: name, value, name, value, ... as in the site's Db.
        public static object Run(string sql, params object[] args)
        {
            using (MySqlConnection conn = new MySqlConnection(Connection))
            {
                conn.Open();
                MySqlCommand cmd = new MySqlCommand(sql, conn);
                // Reads args in pairs; a trailing unpaired value is ignored.
                for (int i = 0; i + 1 < args.Length; i += 2)
                    cmd.Parameters.AddWithValue((string)args[i], args[i + 1]);
                // ExecuteScalar gives the first column of the first row, or null for a statement
                // that returns no rows, such as these inserts.
                return cmd.ExecuteScalar();
            }
        }

        // The MD5 forms that the committee login checks.
        public static string Md5(string password)
        {
            // Gives the 32-character hex MD5 of the password.
            return System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(password, "MD5");
        }

        public static void AddUser(string name, string password, int power, string note)
        {
            string md5 = Md5(password);
            Run("INSERT INTO tUser(tUserName,tPassword,tUserPassword,nUserPower,tNote,tUserWebModel,tBuildingCode,tBuilding) VALUES(@name,@md5,@md5s,@power,@note,'业委会信息管理','01','阳光小区')",
                "@name", name, "@md5", md5, "@md5s", md5.Substring(8, 16), "@power", power, "@note", note);
        }

        public static void AddOwner(string name, string mobile, string password, string kind)
        {
            // The password is stored as given, unhashed, and nUserPower is fixed at 1.
            Run("INSERT INTO tOwner(tName,tMobile,tPassword,tBuildingCode,tBuilding,tKind,nUserPower) VALUES(@name,@mobile,@pw,'01','阳光小区',@kind,1)",
                "@name", name, "@mobile", mobile, "@pw", password, "@kind", kind);
        }
    }
}
