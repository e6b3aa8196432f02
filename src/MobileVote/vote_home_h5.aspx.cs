/*
 * Shows a building's home image, name and address chosen by the code query parameter, and sends
 * the user on to the main page or the login page. A click on the image keeps the session owner
 * only when the posted txtOwnerId equals it, then redirects with the same code.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Util;

namespace WebVote.MobileVote
{
	public class vote_home_h5 : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.ImageButton ImageButton1;
		protected System.Web.UI.WebControls.Label lblAddress;
		protected System.Web.UI.WebControls.Button btnLogin;

		
		public WebClassOne.AboutVote    vote= new WebClassOne.AboutVote();     
		public string menus="";public string shome="";

		public string sOwnerId="0"; 
		public string sCode="01"; public string sName="";
		public string sNickName="";
		public string sMobile="";
		public string sUserPower="";
		protected System.Web.UI.WebControls.TextBox txtOwnerId;
		protected string indexTitle;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			Session["vote_login_h5_RetURL"]=Request.Url.AbsoluteUri.ToString();   
			if(!this.Page.IsPostBack)
			{
				// A missing code becomes an empty string, giving the image path ~/images/home.jpg.
				// The labels change only when Building_Detail returns a row.
				sCode=Request.QueryString["code"]??"";
				Session["BuildingCode"]=sCode;
				ImageButton1.ImageUrl="~/images/home"+sCode+".jpg";
				DataSet ds=vote.Building_Detail("tBuilding",sCode);
				if (ds.Tables[0].Rows.Count > 0)
				{
					lblTitle.Text=ds.Tables[0].Rows[0]["tName"].ToString();
					lblAddress.Text=ds.Tables[0].Rows[0]["tAddress"].ToString();
				}
			}
		}

		protected void ImageButton1_Click(object sender, System.Web.UI.ImageClickEventArgs e)
		{
			sCode=Request.QueryString["code"]??"";
			string iOwnerId=Request.Form["txtOwnerId"]!=null? Request.Form["txtOwnerId"]:"";
			// For example, posting 12 while the session holds 12 leads to vote_main_h5.aspx; any
			// mismatch clears the stored owner and leads to the login page.
			if (iOwnerId!=Convert.ToString(Session["OwnerId"])) iOwnerId="";	//只认已登录的本人
			Session["OwnerId"]=iOwnerId;
			string returnPath="vote_main_h5.aspx?code="+sCode;
			if (iOwnerId=="") returnPath="vote_login_h5.aspx?code="+sCode; 
			// The chosen destination overwrites the URL stored under this key in Page_Load.
			Session["vote_login_h5_RetURL"]=returnPath;
			Response.Redirect(returnPath);
		}

		protected void btnLogin_Click(object sender, System.EventArgs e)
		{
			// Always uses code 01, whatever code this page was opened with.
			string returnPath="vote_login_h5.aspx?code=01"; 
			Response.Redirect(returnPath);
		}
	}
}
