/*
 * Works as the header login control. When session holds "jusername", it hides the login table and
 * shows the user's note; otherwise it hides the user table. Button1_Click hashes the entered
 * password with MD5, keeps the middle 16 hex characters, and asks UsernameCount for a match. On a
 * count of exactly 1 it loads the user row into session and a "juserpower" cookie and redirects to
 * index.aspx; any other count goes to logine.aspx. On first load it wires Enter-key scripts that
 * click the login button by its client id.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;
using System.Data.SqlClient;

namespace WebVote.WebData
{
	public class indexhead : System.Web.UI.UserControl
	{
		public AboutLogin login = new AboutLogin();
		
		protected System.Web.UI.HtmlControls.HtmlTable TABLE1;
		protected System.Web.UI.WebControls.TextBox username;
		protected System.Web.UI.WebControls.TextBox password;
		protected System.Web.UI.WebControls.DropDownList CookieDate;
		protected System.Web.UI.WebControls.Button LoginHavier;
		protected System.Web.UI.WebControls.HyperLink HyperLink9;
		protected System.Web.UI.HtmlControls.HtmlTable TABLE2;
		protected System.Web.UI.WebControls.Label lusername;
		protected System.Web.UI.WebControls.Label lblBankName;
		protected System.Web.UI.WebControls.HyperLink HyperLink3;
		protected System.Web.UI.WebControls.HyperLink Hyperlink5;
		protected System.Web.UI.WebControls.HyperLink Hyperlink1;

		protected string pass1;
		protected string pass2;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Both keys are reset to empty on every load, postbacks included.
			Session["postcode1"]="";
			Session["postcode2"]="";
			if (Session["jusername"] != null)
			{
				TABLE1.Visible=false;
				lusername.Text=Convert.ToString(Session["note"]);
				int UserCount=login.MessageExits(Session["jusername"].ToString());
				if (UserCount>0)
				{
				}
			}
			else
			{
				TABLE2.Visible=false;
			}
			
			if(!this.Page.IsPostBack)
			{
				// Enter (key code 13) in either box clicks the element with client id
				// "Indexhead1_LoginHavier" and cancels the default action; that id only matches if
				// this control is placed on the page with the id Indexhead1.
				username.Attributes["onkeydown"]="if (event.keyCode==13){document.all.Indexhead1_LoginHavier.click();return false;}";				
				password.Attributes["onkeydown"]="if (event.keyCode==13){document.all.Indexhead1_LoginHavier.click();return false;}";
			}
		}

		#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
			// The MD5 hex string is 32 characters long, so Substring(8, 32 - 16) keeps characters
			// 8 to 23, the middle 16; pass2 is the value sent to UsernameCount.
			pass1 =  System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(password.Text.Trim(), "MD5");
			pass2 = pass1.Substring(8,pass1.Length-16);  
			string dt = Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss");
			// Single quotes in the user name are doubled before the call, so a'b becomes a''b; the
			// current time is passed as text.
			int num=login.UsernameCount(username.Text.Trim().Replace("'","''"),pass2,dt);
			if(num==1)	
			{
				int CookieDet;
				CookieDet=Convert.ToInt32(CookieDate.SelectedValue.ToString());
				CookieDet=0;
				if(CookieDet!=0)
				{
					// This branch also gives the cookie an expiry CookieDet days ahead; the other
					// branch sets no expiry, which makes it a browser-session cookie.
					DataSet ds = new DataSet();
					ds=login.UsernameDet(username.Text.Trim(),"tWebUser");
					// Columns 1 and 2 are read by position, so the column order of the returned
					// row matters.
					Session["jusername"] = ds.Tables[0].Rows[0][1].ToString();
					Response.Cookies["juserpower"].Value =ds.Tables[0].Rows[0][2].ToString();
					Response.Cookies["juserpower"].Expires=DateTime.Now.AddDays(CookieDet);	
					Session["tUserDistrict"] =ds.Tables[0].Rows[0]["tUserDistrict"].ToString();
					Session["tUserTrade"] =ds.Tables[0].Rows[0]["tUserTrade"].ToString();
					Session["tUserWebModel"]=ds.Tables[0].Rows[0]["tUserWebModel"].ToString();
				}
				else
				{
					DataSet ds = new DataSet();
					ds=login.UsernameDet(username.Text.Trim(),"tWebUser");
					Session["jusername"] = ds.Tables[0].Rows[0][1].ToString();
					Response.Cookies["juserpower"].Value =ds.Tables[0].Rows[0][2].ToString();
					Session["tUserDistrict"] =ds.Tables[0].Rows[0]["tUserDistrict"].ToString();
					Session["tUserTrade"] =ds.Tables[0].Rows[0]["tUserTrade"].ToString();
					Session["tUserWebModel"]=ds.Tables[0].Rows[0]["tUserWebModel"].ToString();
				}

				// Redirect ends the response, so only one of the two redirects runs.
				Response.Redirect("index.aspx");
			}
			else
			{
				Response.Redirect("logine.aspx");
			}
						
		}

		protected void username_TextChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
