/*
 * Test page for the mobile voting pages. Its buttons open the owner home page with code 01, or log
 * the owner out by expiring the "VoteOwnerCook" cookie and opening the login page. Others open the
 * PDF test page or add a text box to the form at run time and look up a control by ID.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;
using System.Data.SqlClient;

namespace WebVote.MobileVote
{
    /// <summary>
    /// test_home_h5 的摘要说明。
    /// </summary>
    public class test_home_h5 : System.Web.UI.Page
    {

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        public AboutVote vote = new AboutVote();

        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Button Button2;
        protected System.Web.UI.WebControls.Button Button3;
        protected System.Web.UI.WebControls.Button Button4;
        protected System.Web.UI.WebControls.Button Button5;
        protected System.Web.UI.WebControls.Literal ltlFile;

        protected System.Web.UI.WebControls.Label lblOwnerIdNew;
        protected System.Web.UI.WebControls.TextBox txtOwnerIdNew;
        protected System.Web.UI.WebControls.Label lblOwnerId;
        protected System.Web.UI.WebControls.TextBox txtOwnerId;
        

        protected void Page_Load(object sender, System.EventArgs e)
        {
            string strHtmlStyle = "";
            strHtmlStyle += "<video width=\"1000\" height=\"500\" controls=\"controls\" preload=\"auto\">";
            strHtmlStyle += "<source src=\"http://portal.example/userfiles/media/yunhui.mp4\" type=\"video/mp4\">";
            strHtmlStyle += "</video>";

        }

        protected void Button1_Click(object sender, System.EventArgs e)
        {
            
            //业主登录后的页面
    
            string strUrl_1 = "vote_home_h5.aspx?" + "code=" + "01";
            Response.Redirect(strUrl_1);
             
        }

        protected void Button2_Click(object sender, System.EventArgs e)
        {
            HttpCookie myCookies = new HttpCookie("VoteOwnerCook");
            // A cookie sent with an expiry a day in the past makes the browser delete its stored
            // cookie of the same name.
            myCookies.Expires = DateTime.Now.AddDays(-1d);
            Response.Cookies.Add(myCookies);
            string strUrl_1 = "vote_login_h5.aspx?" + "code=" + "01";
            Response.Redirect(strUrl_1);


        }


        protected void Button3_Click(object sender, EventArgs e)
        {
            string filePath = "test_pdf_h5.aspx";
            Response.Redirect(filePath);
        }
        protected void Button4_Click(object sender, EventArgs e)
        {
            //动态创建
            
            TextBox myTextBox1 = new TextBox();
            myTextBox1.ID = "text9";
            myTextBox1.Enabled = true;

            // A control added here exists only for this request; on a later postback it is present
            // only if it is created again.
            form1.Controls.Add(myTextBox1);

        }

        protected void Button5_Click(object sender, EventArgs e)
        {
            string myTextBox = "text";

            // FindControl searches form1's naming container for the ID "text" and returns null
            // when nothing has that ID.
            TextBox myTextBox1 = ((TextBox)form1.FindControl(myTextBox));
            string OwnerIdNew = myTextBox1.Text.ToString();
             

        }
    }
}
