/*
 * Edits which buildings an operator may manage. Show_Table loads the operator named by the id
 * query value and lets through only the system administrator or logins contained in that
 * operator's district string. It lists every building with a checkbox, ticking those already in
 * the district string. Button1_Click rebuilds that string from the ticked rows and saves it with
 * EditUserDistrict. Both methods read rows through Cells[1] and the SelectCheckBox control, so the
 * grid's column layout has to match them.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Configuration;

using WebClassOne;

namespace WebVote.AboutAdmin.AdminUser
{
	public partial class admin_User_right : System.Web.UI.Page
	{
		public AboutUserN recoredit = new AboutUserN();
		public string sModel ="";
		public string sDistrict ="全部";
		public string sRegion ="全部";
		public string sBlock="";
		public string sCpDB="";
		
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Read on every request; a missing WebVote.cpdb setting yields null and ToString
			// throws.
			sCpDB = ConfigurationSettings.AppSettings["WebVote.cpdb"].ToString();

			if (Session["loginname"] != null) 
			{
			}
			else
			{
				Response.Redirect("../logine.aspx");
			}

			// The grid is built only on first load; on postbacks the checkbox states come back
			// from view state for Button1_Click to read.
			if (!IsPostBack)
			{
				DataSet tDs = new DataSet();
				// sBlock is empty at this point, so the first branch runs and SelectedValue is set
				// to an empty value.
				if (sBlock != "全市") ddlDistrict.SelectedValue =sBlock;
				else ddlDistrict.Text = "全部";
				sDistrict = sBlock;
				tDs.Dispose();

				// The region label text depends only on whether the cpdb setting equals "scjg..".
				if (sCpDB == "scjg..")
				{
					lblRegion.Text ="工商所";
				}
	
				else 
				{
					lblRegion.Text ="街道";
			
				}
			
				Show_Table();
			}
		}

		public  void Show_Table()
		{
			DataSet myDS = new DataSet();
			// Convert.ToInt32 turns a missing id into 0.
			myDS = recoredit.UserEdit(Convert.ToInt32(Request.QueryString["id"]),"tUser");
			//同列表:系统管理员可改全部,其他管理员只改区域权限含其名的操作员
			if (Session["loginname"].ToString() != "系统管理员" && myDS.Tables[0].Rows[0]["tUserDistrict"].ToString().IndexOf(Session["loginname"].ToString()) < 0)
			{
				Response.Redirect("../logine.aspx");
			}

			sModel = Request.QueryString["model"].ToString();

			
 
			// Values are read by position: column 0 goes to eid, column 1 to tUserName and column
			// 2 to eword.
			eid.Text = myDS.Tables[0].Rows[0][0].ToString();
			eword.Text = myDS.Tables[0].Rows[0][2].ToString();
			tUserName.Text= myDS.Tables [0].Rows[0][1].ToString();
			tNote.Text =  myDS.Tables [0].Rows[0]["tNote"].ToString();


			string tUserDistrict = myDS.Tables[0].Rows[0]["tUserDistrict"].ToString();

			DataSet dsBuilding = new AboutVote().Building_List("tBuilding");
			DataGrid.DataSource = dsBuilding.Tables[0];
			DataGrid.DataBind();
			sDistrict = ddlDistrict.SelectedItem.Text.ToString();
			sRegion= ddlRegion.SelectedItem.Text.ToString();

			int tSumcount =dsBuilding.Tables[0].Rows.Count;		 
			int tSumselect=0;
			foreach (DataGridItem di in DataGrid.Items)
			{	   
				CheckBox myCheckbox =(CheckBox)di.FindControl("SelectCheckBox");

				
				// Building codes are wrapped in asterisks before the search, so code "12" matches
				// "*12*" but not "*123*".
				int tempindex=tUserDistrict.IndexOf("*"+di.Cells[1].Text+"*");
				if (tempindex>=0)
				{
					myCheckbox.Checked =true;
					tSumselect=tSumselect+1;
				}
			}
			
			// The total counts every building row; the selected count covers only rows whose code
			// was found in the district string.
			lblTotal.Text ="总记录： "+tSumcount.ToString();
			lblSelect.Text="被选定记录："+tSumselect.ToString();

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
			string sSelectname=""; 

			
			sDistrict = ddlDistrict.SelectedItem.Text.ToString();
			sRegion= ddlRegion.SelectedItem.Text.ToString();
			
		
			
			sModel = Request.QueryString["model"].ToString();

			foreach (DataGridItem di in DataGrid.Items)
			{	   
				CheckBox myCheckbox =(CheckBox)di.FindControl("SelectCheckBox");
				if (myCheckbox !=null)
				{
					if (myCheckbox.Checked)
					{
						// For ticked codes A and B this builds "*A*,*B*,", and the trim below
						// leaves "*A*,*B*". With nothing ticked the string stays empty, and an
						// empty district is saved.
						sSelectname =sSelectname+"*"+di.Cells[1].Text+"*,";
					}
				}
			}

			if (sSelectname !="") 
			{
				sSelectname=sSelectname.Substring(0 ,sSelectname.Length-1);
			}

			// eid holds the operator id written by Show_Table on first load and kept in view
			// state.
			int nReturn=recoredit.EditUserDistrict(Convert.ToInt32(eid.Text), sSelectname);
            //如果操作成功
			if (nReturn==1)
			{
				// These settings are not rendered, because the redirect below ends the response.
				HyperLink2.NavigateUrl ="admin_User_right.aspx?id="+eid.Text.ToString()+"&model=cp";
				Label6.Text="操作员编辑成功，";
               
               string sPathUrl="admin_User_edit.aspx?id="+eid.Text.ToString();
				// After a successful save the browser goes on to the edit page for the same
				// operator.
				Response.Redirect(sPathUrl);
			}
			else
			{
				Response.Redirect("../login.aspx");
			}
		}

		/// <summary>
		/// Reloads the operator and rebuilds the grid, so unsaved ticks are replaced by the stored
		/// district string.
		/// </summary>
		protected void btnOK_Click(object sender, System.EventArgs e)
		{
			Show_Table();
		}

		/// <summary>
		/// Only updates sDistrict and the region label; the grid is not rebound.
		/// </summary>
		protected void ddlDistrict_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			sDistrict = ddlDistrict.SelectedItem.Text.ToString();

			if (sCpDB == "scjg..")
			{
				lblRegion.Text ="工商所";
			}
			else
			{
				lblRegion.Text ="街道";
			}
		}

		


		

	
	}
}
