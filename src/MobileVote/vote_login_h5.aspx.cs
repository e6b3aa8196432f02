/*
 * Page_Load keeps the code query value. The button looks the owner up by trimmed mobile and
 * password through AboutVote.Owner_Detail. On a match it stores the owner id in the session and in
 * an encrypted forms ticket inside a one-day cookie, then redirects to vote_main_h5.aspx with the
 * same code. Get_CookOwnerId reads the id back from such a cookie.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using WebClassOne;

namespace WebVote.MobileVote
{
	/// <summary>
	/// vote_login_h5 的摘要说明。业主用手机号和密码登录
	/// </summary>
	public class vote_login_h5 : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.TextBox txtMobile;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.Button btnLogin;
		protected System.Web.UI.WebControls.Label lblMsg;

		public AboutVote vote = new AboutVote();
		public string sCode = "";

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Page_Load runs again on the login postback, so the field still holds the code when
			// the redirect passes it on.
			sCode = Request.QueryString["code"] ?? "";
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

		protected void btnLogin_Click(object sender, System.EventArgs e)
		{
			DataSet ds = vote.Owner_Detail("tUser", txtMobile.Text.Trim(), txtPassword.Text.Trim());
			if (ds.Tables["tUser"].Rows.Count == 0) { lblMsg.Text = "登录失败：手机号或密码不对"; return; }
			string sOwnerId = ds.Tables["tUser"].Rows[0]["iId"].ToString();
			Session["OwnerId"] = sOwnerId;
			HttpCookie cook = new HttpCookie("VoteOwnerCook");
			// The ticket's Name carries the owner id, and its 1440 minutes match the cookie's
			// one-day expiry.
			cook["Ownerid"] = FormsAuthentication.Encrypt(new FormsAuthenticationTicket(sOwnerId, false, 1440));
			cook.Expires = DateTime.Now.AddDays(1);
			Response.Cookies.Add(cook);
			Response.Redirect("vote_main_h5.aspx?code=" + sCode);
		}

		//隔夜Cookie里是登录时加密的业主号,解不开的当未登录
		public static string Get_CookOwnerId(HttpCookie cook)
		{
			// Any exception is caught and gives "-1", including one from a null cookie, a missing
			// value or a ticket that will not decrypt.
			try { return FormsAuthentication.Decrypt(cook["Ownerid"]).Name; }
			catch (Exception) { return "-1"; }
		}
	}
}
