/*
 * Lists operator accounts from the tUser table in a grid, filtered by the validity choice in
 * rblIsValid and by a district string taken from the login. Page_Load sets sUserDistrict from the
 * session before any grid load, and Show_Table, the radio-list handler and the export button all
 * read that field, so it has to be set first.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using WebClassOne;

namespace WebVote.AboutAdmin.AdminUser
{
	public partial class admin_User : System.Web.UI.Page
	{
		
		public AboutUserN recordlist = new AboutUserN();

		public string sUserDistrict="";
		
		/// <summary>
		/// Maps a power code to a display label: only "0" gives the ordinary-operator text, and any
		/// other value, including null or empty, gives the senior-operator text.
		/// </summary>
		public string GetPower(string power)
		{
			if (power=="0")
			{
				return "普通操作员";
			}

			return "高级操作员";
		}
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (Session["loginname"] != null) 
			{ 
				// The system administrator gets an empty district filter and no return link; any
				// other login name is itself used as the district filter.
				if (Session["loginname"].ToString() =="系统管理员")
				{
					sUserDistrict ="";
					lnkReturn.Visible =false;
				}
				else
				{
					sUserDistrict =Session["loginname"].ToString() ;
					lnkReturn.Visible =true;
				}
			}
			else
			{
				// Redirect ends the response, so Show_Table below only runs for logged-in users.
				Response.Redirect("../logine.aspx");
			}

			// Runs on every request, postbacks included, so a radio-list change binds the grid
			// here and again in its handler.
			Show_Table();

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

		public void Show_Table()
		{
			string eisvalid = rblIsValid.SelectedValue;
			
			// eisvalid is the radio list's selected value; for the administrator an empty
			// sUserDistrict is passed.
			DataSet myDS = recordlist.UserList("tUser",eisvalid,sUserDistrict);
			
			
			
			this.DataGridAdmin.DataSource = myDS.Tables[0];
			this.DataGridAdmin.DataBind(); 
		}

	

		protected void DataGridAdmin_SelectedIndexChanged(object sender, System.EventArgs e)
		{

		}

		

		protected void btnOutput_Click(object sender, System.EventArgs e)
		{
			int nresult; //创建Excel成功标志
			
            /*定义Excel文件名称*/
			string fileName ="名单";
            /*定义sheet名称*/
			string sheetnames="Sheet1";
	
				// The export always asks for validity "1", whatever the radio list shows, with the
				// same district filter as the grid.
				nresult= recordlist.UserList_Output("tUser","1",sUserDistrict,sheetnames,fileName);
				
			if (nresult==1)
			{
			}


		}

		protected void rblIsValid_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			Show_Table();
		}

		
		
	}
}
