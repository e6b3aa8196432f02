/*
 * Deletes the user record whose id comes in the query string, but only for a signed-in admin
 * allowed to delete it. Page_Load runs the steps in order: session check, lookup of the record
 * through AboutUserN, a permission test against its district field, the delete, and then a success
 * label or a redirect.
 */
#region 引用
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using WebClassOne;
#endregion

namespace WebVote.AboutAdmin.AdminUser
{
	/// <summary>
	/// admin_User_del 的摘要说明。
	/// </summary>
	public class admin_User_del : System.Web.UI.Page
	{
    
            protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlTable TABLE2;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.HyperLink HyperLink2;
        protected System.Web.UI.WebControls.HyperLink HyperLink1;
        public int DelResultCount;
        public int DelResult;
        /// <summary>
        /// Set to 1 when any looked-up row passes the permission test. It stays 0 when the id
        /// matches no row, and that sends the caller to the login page.
        /// </summary>
        public int DelPower;
        #region 定义父函数
        public AboutUserN recordel = new AboutUserN();
        #endregion
   
		protected void Page_Load(object sender, System.EventArgs e)
		{
			
            // 在此处放置用户代码以初始化页面
			if(Session["loginname"]!=null)
			{
	
			}
			else
			{
				// Response.Redirect ends the response here, so no lookup runs when the session has
				// no login name.
				Response.Redirect("../logine.aspx");
			}

			#region 删除权限用户
			//同列表:系统管理员可删全部,其他管理员只删区域权限含其名的操作员
			DataSet ds = recordel.UserEdit(Convert.ToInt32(Request.QueryString["id"]), "tUser");
			foreach (DataRow dr in ds.Tables[0].Rows)
			{
				// The district test is a substring match, so a login name A1 passes for a district
				// value A1,B2.
				if (Session["loginname"].ToString() == "系统管理员" || dr["tUserDistrict"].ToString().IndexOf(Session["loginname"].ToString()) >= 0)
					DelPower = 1;
			}
			if (DelPower == 0)
			{
				Response.Redirect("../logine.aspx");
			}
			DelResult = recordel.DelUser(Convert.ToInt32(Request.QueryString["id"]));
			
			// Any result other than 1 from DelUser counts as failure and leaves the page.
			if(DelResult==1)
			{
                Label6.Text = "删除成功!";
			}
			else
			{
				Response.Redirect("admin_Broadcast.aspx");
			}
			#endregion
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
	}
}
