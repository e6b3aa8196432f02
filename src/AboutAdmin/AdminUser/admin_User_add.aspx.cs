/*
 * Creates a back-office operator account. The page can only be reached with a "loginname" session
 * value. The submit handler rejects a login name that already exists, hashes the password, and
 * passes the form fields to AddWebUser on a WebClassOne.AboutUserN instance. The outcome is shown
 * either by switching from the input table TABLE1 to the result table TABLE2 or by leaving the
 * page.
 */
using System;
using System.ComponentModel;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using System.Data.SqlClient;

namespace WebVote.AboutAdmin.AdminUser
{
	public class admin_User_add : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.HtmlControls.HtmlTable TABLE1;
		protected System.Web.UI.WebControls.Label Label1;
		protected System.Web.UI.WebControls.TextBox tUserName;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected System.Web.UI.WebControls.Label Label2;
		protected System.Web.UI.WebControls.TextBox tPassword;
		protected System.Web.UI.WebControls.TextBox tPasswordTip;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected System.Web.UI.WebControls.Label Label5;
		protected System.Web.UI.WebControls.TextBox tNote;
		protected System.Web.UI.WebControls.Label Label3;
		protected System.Web.UI.WebControls.TextBox tUserEmail;
		protected System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected System.Web.UI.WebControls.RegularExpressionValidator RegularExpressionValidator1;
		protected System.Web.UI.WebControls.Label Label8;
		protected System.Web.UI.WebControls.TextBox tMobile;
		protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator4;
		protected System.Web.UI.WebControls.Label Label7;
		protected System.Web.UI.WebControls.DropDownList nUserPower;
		protected System.Web.UI.WebControls.Label Label9;
		protected System.Web.UI.WebControls.RadioButtonList rblIsValid;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.WebControls.Label lblDistrictList;
		protected System.Web.UI.WebControls.Label lblTradeList;
        protected System.Web.UI.WebControls.Label eid;
		protected System.Web.UI.WebControls.Label eword;
		protected System.Web.UI.HtmlControls.HtmlTable TABLE2;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.WebControls.HyperLink HyperLink2;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;

		/// <summary>
		/// One helper instance serves each request, and both the duplicate check and the insert go
		/// through it.
		/// </summary>
		public WebClassOne.AboutUserN UserAdd = new WebClassOne.AboutUserN();

		/// <summary>
		/// Holds the return code of AddWebUser; only 1 is treated as success.
		/// </summary>
		public int AddResult;
		/// <summary>
		/// Holds the return code of AddUserExits; 1 means the login name is already taken.
		/// </summary>
		public int result;

		protected void Page_Load(object sender, System.EventArgs e)
		  {		
			// Without a login session the visitor is sent to the login page. Response.Redirect
			// ends the response, so the later Session["loginname"].ToString() call never runs with
			// a null value.
			if (Session["loginname"]!=null)
			{
			}
			else
			{
				Response.Redirect("../logine.aspx");
			}

			if(!IsPostBack)
			{
				if(Session["loginname"].ToString()=="示例账户")
				{
				}
			}
		   }

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion

		protected void Button1_Click(object sender, System.EventArgs e)
		{
			// The tables are swapped before any check runs, so a rejected name has already hidden
			// the input form on the server side; the alert script then navigates back.
			TABLE1.Visible=false;
			TABLE2.Visible=true;
			string tRight="";
			string tHouseModel="";
			string tWebModel="";
			//权限合并
			if(tWebModel!="")
			{
				tWebModel=tWebModel.Substring(0,tWebModel.Length-1);
			}
			// The name is trimmed here and again in the AddWebUser call, so "bob " and "bob" are
			// checked and stored as the same name.
			result=UserAdd.AddUserExits(tUserName.Text.Trim());			
			if (result==1)
			{
				Response.Write("<script>alert('此操作员登录名已经存在!');history.back();</script>");
				// Response.End stops the request, so no insert happens after the alert.
				Response.End();
			}
			else
			{
			}
			CheckBox ua;
			// SDK VERSON 1.0 ENCRYPT PASSWORD MD5-32
			string opPassword=FormsAuthentication.HashPasswordForStoringInConfigFile(tPassword.Text.Trim(),"MD5");
			string md5password;
			// Substring(8, 32 - 16) keeps the 16 characters at indexes 8 through 23, the middle
			// half of the digest, which is stored alongside the full hash.
			md5password= opPassword.Substring(8, opPassword.Length-16);			
			// Both option values must parse as integers or Convert.ToInt32 throws; tWebModel and
			// tHouseModel are passed as empty strings.
			AddResult=	UserAdd.AddWebUser(tUserName.Text.Trim(),opPassword,md5password,tPasswordTip.Text.Trim(),tNote.Text.Trim(),tUserEmail.Text.Trim(),tMobile.Text.Trim(), Convert.ToInt32(nUserPower.SelectedValue.Trim()), Convert.ToInt32(rblIsValid.SelectedValue),tWebModel,tHouseModel);
			if (AddResult==1)
			{
				Label6.Text="操作员添加成功，";
			}
			else
			{
				// Any result other than 1 leaves for the login page instead of showing an error.
				Response.Redirect("../login.aspx");
			}
		}

 	 }
  }
