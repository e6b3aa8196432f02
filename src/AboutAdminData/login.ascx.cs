/*
 * Handles the admin login form. It first compares the one-time check code held in session. It then
 * checks the username against the MD5 hash of the trimmed password through AboutManage. On success
 * it records the login time and the client address, loads the admin row into session keys that the
 * menu and admin pages read, and redirects to mainboard.aspx. A wrong code shows a message, and
 * wrong credentials send the browser back to login.aspx.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebClassOne;

namespace WebVote.AboutAdminData
{
    public class login : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox username;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox password;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.TextBox check;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.HyperLink HyperLink1;

        /// <summary>
        /// Data access object used for the credential check, the last-login update and loading the
        /// admin row.
        /// </summary>
        public AboutManage aboutlogin = new AboutManage();

        /// <summary>
        /// Set in Button1_Click to the client address passed to EditAdminLast.
        /// </summary>
        public string AdminLastLoginIpD;

        protected void Page_Load(object sender, EventArgs e)
        {
        }

        override protected void OnInit(EventArgs e)
        {
        //
        // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
        //
            InitializeComponent();
            base.OnInit(e);
        }
		
    /// <summary>
    /// 设计器支持所需的方法 - 不要使用代码编辑器修改
    /// 此方法的内容。
    /// </summary>
        private void InitializeComponent()
        {    
			
        }

        protected void Button1_Click(object sender, EventArgs e)
        {

            //验证码只用一次,未取图时为空
            string sCheckNum = (string)Session["CheckNum"];
            // Because the code is removed before the comparison, a wrong entry uses it up too, and
            // a new image must be fetched before the next try.
            Session.Remove("CheckNum");
            // With no code in session, sCheckNum is null and never equals the textbox string, so
            // the error message is shown.
            if (check.Text != sCheckNum)
            {
                
                Label4.Text = "验证码输入错误。请重新输入";
            }
            else
            {
                // HashPasswordForStoringInConfigFile returns the hash as uppercase hex, so stored
                // passwords must be kept in that same form to match.
                string md5word = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(this.password.Text.Trim(), "MD5");
                int dblCheck = aboutlogin.SelectUsernameA(username.Text.Trim(),md5word);
                // Only a return value of exactly 1 counts as success; any other value falls
                // through to the redirect back to login.aspx.
                if (dblCheck == 1)
                {
                    if (Request.ServerVariables["HTTP_VIA"] != null)
                            {
                                // When a Via header is present, the X-Forwarded-For address is
                                // used, falling back to REMOTE_ADDR when that header is absent.
                                AdminLastLoginIpD = Request.ServerVariables["HTTP_X_FORWARDED_FOR"] ?? Request.ServerVariables["REMOTE_ADDR"];
                            }
                            else
                            {
                                if (Request.ServerVariables["HTTP_VIA"] != null) //得到代理IP
                                {
                                    AdminLastLoginIpD = Request.ServerVariables["HTTP_X_FORWARDED_FOR"].ToString(); //代理IP
                                }
                                else
                                {
                                    // Without a Via header, the address of the directly connected
                                    // client is used.
                                    AdminLastLoginIpD = Request.ServerVariables["REMOTE_ADDR"].ToString();  //获取客户端IP地址。
                                }
                            }
                            // The time is stored as DateTime.Now.ToString(), whose format follows
                            // the server's culture.
                            int iCheck = aboutlogin.EditAdminLast(username.Text.Trim(), System.DateTime.Now.ToString(), AdminLastLoginIpD);

                            DataSet dsAdmin = new DataSet();
                            dsAdmin = aboutlogin.AdminDet(username.Text.Trim(), "Admin_Infor");

                            // Reads the first admin row by position: column 1 is the name, column
                            // 4 the power and column 5 the comma-separated channel codes that
                            // menu.ascx splits.
                            Session["loginname"] = dsAdmin.Tables[0].Rows[0][1].ToString();
                            Session["adminpower"] = dsAdmin.Tables[0].Rows[0][4].ToString();
                            Session["adminchannel"] = dsAdmin.Tables[0].Rows[0][5].ToString();
                            // Stores the current session id under admincheck.
                            Session["admincheck"] = Session.SessionID;
                            
                            Response.Redirect("mainboard.aspx");
                }else
                Response.Redirect("login.aspx");
            }
        }



        protected void username_TextChanged(object sender, EventArgs e)
        {

        }



    }
}
