/*
 * Lets a logged-in user change their own password. Button1_Click checks that the two new-password
 * boxes match, verifies the old password by looking up the session login name with the MD5 hash of
 * the typed text, and only then stores the MD5 hash of the new password. On success TABLE1 is
 * hidden and TABLE2 shows a confirmation label.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;

using WebClassOne;

namespace WebVote.AboutAdmin.AdminUser
{
	public partial class admin_User_passedit : System.Web.UI.Page
	{
		public AboutAdminD aboutadmin = new AboutAdminD();
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (Session["loginname"] == null)
			{
				Response.Redirect("../logine.aspx");
			}
		}

		#region Web 窗体设计器生成的代码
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
		#endregion

		protected void Button1_Click(object sender, System.EventArgs e)
		{
            // Both boxes are trimmed before comparing, so "abc " and "abc" count as equal.
            if (wordn.Text.Trim()!=wordnr.Text.Trim())
            {
                Response.Write("<script>alert('确认密码与新密码不同，请重新输入!');history.back();</script>");
                // Response.End stops the request here, so the browser gets only the alert script
                // and goes back.
                Response.End();
            }
            else
            {
                // pass1 is the full hex digest of the trimmed old password, and SelectUsernameA
                // receives it unshortened.
                string pass1 = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(wordo.Text.Trim(), "MD5");
                int count =aboutadmin.SelectUsernameA(Session["loginname"].ToString(), pass1);
                // Zero means no row matched both the login name and the hash.
                if (count==0)
                {/*如果用户提供了错误的标识及时跳转*/
                    Response.Write("<script>alert('旧密码输入错误,请重新输入!');history.back();</script>");
                    Response.End();
                }
                else
                {
                    // The new password is stored as the full MD5 hex string of its trimmed text.
                    string pass = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(wordn.Text.Trim(), "MD5");
                    int nReturn = aboutadmin.EditPass(Session["loginname"].ToString(), pass);
                    // Any result other than 1 sends the user to the login page instead of showing
                    // success.
                    if (nReturn == 1)
                    {
                        TABLE1.Visible = false;
                        TABLE2.Visible = true;
                        Label6.Text = "密码修改成功，";
                    }
                    else
                    {
                        Response.Redirect("../login.aspx");
                    }

                }
            }
		}
	}
}
