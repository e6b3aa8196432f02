/*
 * Lets a signed-in admin change their password. Page_Load sends anyone without a loginname session
 * value to the login page. Button1_Click then runs its checks in order: first the new and
 * confirmation boxes must match, then the MD5 hash of the old password must match the session user
 * in aboutadmin, and only then is the new hash stored with EditPass. On success the form table is
 * swapped for the result table.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace WebVote.AboutAdmin.Admin
{
	/// <summary>
	///		admin_passedit 的摘要说明。
	/// </summary>
	public class admin_admin_passedit : System.Web.UI.Page
	{
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlTable TABLE1;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.TextBox wordo;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox wordn;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.TextBox wordnr;
        protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.HtmlControls.HtmlTable TABLE2;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.HyperLink HyperLink2;

        /// <summary>
        /// Data-access object that the click handler uses for both the old-password check and the
        /// update.
        /// </summary>
        public WebClassOne.AboutAdminD aboutadmin = new WebClassOne.AboutAdminD();  //声明类

		protected void Page_Load(object sender, System.EventArgs e)
		{
            // 在此处放置用户代码以初始化页面
            if (Session["loginname"] == null)
            {
                Response.Redirect("../logine.aspx");
            }
        }

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		///		设计器支持所需的方法 - 不要使用代码编辑器修改
		///		此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion  
   
		protected   void  Button1_Click(object sender, System.EventArgs e)  
		{

            //判断确认密码是否输入正确
			if(wordn.Text.Trim()!=wordnr.Text.Trim())  
			{  
				Response.Write("<script>alert('确认密码与新密码不同，请重新输入!');history.back();</script>");
				// Response.End stops the request here, so a mismatch never reaches the password
				// check or the update.
				Response.End();
			}

            //判断旧密码是否输入正确
			string wordold=System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(wordo.Text.Trim(),"MD5");
			int channellogin=aboutadmin.SelectUsernameA(Session["loginname"].ToString(),wordold);
			// A return of 0 is treated as no match for this user and hash, and any other value
			// lets the update go ahead.
			if(channellogin==0)
			{
				Response.Write("<script>alert('旧密码输入错误,请重新输入!');history.back();</script>");
				Response.End();
			}

            //更新新密码
			string wordnew=System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(wordn.Text.Trim(),"MD5");
			int i=aboutadmin.EditPass(Session["loginname"].ToString(),wordnew);
			// Only a return of exactly 1 counts as success; any other value sends the user to the
			// login page.
			if(i==1)
			{	
				TABLE1.Visible=false;
				TABLE2.Visible=true;
				Label6.Text="密码修改成功，";
			}
			else
			{
				Response.Redirect("../login.aspx");
			}
		}
	}
}
