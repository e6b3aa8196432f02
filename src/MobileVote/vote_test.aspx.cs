/*
 * A test page whose buttons lead into the mobile vote flow. Three buttons redirect to the home,
 * main and login pages with code=01, and one of them first clears the VoteOwnerCook cookie.
 * Another opens a static page. The remaining two add a text box at run time and look one up by ID.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace WebVote.MobileVote
{
	/// <summary>
	/// vote_test 的摘要说明。
	/// </summary>
	public class vote_test : System.Web.UI.Page
    {
        public WebClassOne.AboutVote vote = new WebClassOne.AboutVote();

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.Button Button3;
        protected System.Web.UI.WebControls.Button Button4;
        protected System.Web.UI.WebControls.Button Button5;
        protected System.Web.UI.WebControls.Button Button6;
        protected System.Web.UI.WebControls.Literal ltlFile;
        protected System.Web.UI.WebControls.Label lblOwnerId;
        protected System.Web.UI.WebControls.TextBox txtOwnerId;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            string strLinkName = "";
            strLinkName += "<video width=\"1000\" height=\"500\" controls=\"controls\" preload=\"auto\">";
            strLinkName += "<source src=\"http://www.school.example/userfiles/media/yunhui.mp4\" type=\"video/mp4\">";
            strLinkName += "</video>";
        }

        protected void Button1_Click(object sender, System.EventArgs e)
        {
            string sLink = "vote_home_h5.aspx?code=01";
            Response.Redirect(sLink);
        }

        protected void Button2_Click(object sender, System.EventArgs e)
        {
            HttpCookie objcookie = new HttpCookie("VoteOwnerCook");
            // A cookie with an expiry in the past tells the browser to delete its copy, so the
            // login page opens without the owner cookie.
            objcookie.Expires = System.DateTime.Now.AddDays(-1);
            Response.Cookies.Add(objcookie);
            string sLink = "vote_login_h5.aspx?code=01";
            Response.Redirect(sLink);
        }

        protected void Button3_Click(object sender, System.EventArgs e)
        {
            string sLink = "vote_main_h5.aspx?code=01";
            Response.Redirect(sLink);
        }

        protected void Button4_Click(object sender, System.EventArgs e)
        {
            TextBox text9 = new TextBox();
            text9.ID = "text9";
            text9.Enabled = true;
            // The text box exists only for this response. Nothing re-adds it on later requests, so
            // it is gone after the next postback and its typed value is not read back.
            form1.Controls.Add(text9);
        }

        protected void Button5_Click(object sender, System.EventArgs e)
        {
            string s = "text";
            // FindControl looks for the ID "text" in form1's naming container, so only a control
            // added with exactly that ID is found.
            TextBox textt = (TextBox)form1.FindControl(s);
            string ss = textt.Text.ToString();
        }

        protected void Button6_Click(object sender, System.EventArgs e)
        {
            string url2 = "five_h5.htm";
            Response.Redirect(url2);
        }
    }
}
