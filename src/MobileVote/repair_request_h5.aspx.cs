/*
 * Shows a resident's repair requests and lets them submit a new one. On first load it reads the
 * owner id from session and looks up the owner row. It copies that row's fields into session and
 * into labels, then calls Show_Table. Show_Table reads its filters back from those labels through
 * Fill_QueryCond and binds two grids, one for status "新建" and one for "完成". On postback,
 * btnOK_Click rebuilds the request from the same labels plus session "Relation", inserts it and
 * rebinds the grids, so the labels carry state between requests.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;

namespace WebVote.MobileVote
{
	public class repair_request_h5 : System.Web.UI.Page
	{
		public AboutRepair repair = new AboutRepair();
		public AboutVote vote = new AboutVote();

		/// <summary>
		/// Page-level copies of the owner's fields; a new page object is built for each request, so
		/// these are refilled from session or labels every time.
		/// </summary>
		public string sOwnerId="0";
		public string sCreateOper="";
		public string sName="";
		public string sUnitNo="";
		public string sNickName="";
		public string sBuilding="";
		public string sBuildingCode="";
		public string sManager="";
		public string sMobile="";
		public string sRelation="";

		protected System.Web.UI.HtmlControls.HtmlForm Form2;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblOwner;
		protected System.Web.UI.WebControls.Button btnReturn;
		protected System.Web.UI.WebControls.Label lblBuildingCode;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.WebControls.Label txtName;
		protected System.Web.UI.WebControls.Label lblOwnerId;
		protected System.Web.UI.WebControls.Label lblManager;
		protected System.Web.UI.WebControls.Label lblMobile;
		protected System.Web.UI.WebControls.Label txtUnitNo;
		protected System.Web.UI.WebControls.Label lblContent;
		protected System.Web.UI.WebControls.TextBox txtContent;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.DataGrid DataGrid;
		protected System.Web.UI.WebControls.DataGrid DataGrid1;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Refreshed on every request, postbacks included.
			Session["repair_detail_h5_RetURL"]=Request.Url.AbsoluteUri.ToString();
			if (!IsPostBack)
			{
				// Without an owner id in session, the page only writes a script that closes the
				// window, and Show_Table is not reached.
				if (Session["OwnerId"]==null)
					Response.Write("<script>window.opener=null;window.close();</script>");
				else
				{
					sOwnerId=Session["OwnerId"].ToString();
					lblOwnerId.Text=sOwnerId;
					DataSet ds = new DataSet();
					ds=vote.Owner_List("tOwner",sOwnerId);
					// When no owner row is found, the labels stay empty and Show_Table then
					// queries with an empty building code, name and manager.
					if (ds.Tables[0].Rows.Count==0)
					{
					}
					else
					{
						sUnitNo=ds.Tables[0].Rows[0]["tUnitNo"].ToString();
						sName=ds.Tables[0].Rows[0]["tName"].ToString();
						sNickName=ds.Tables[0].Rows[0]["tNickName"].ToString();
						sMobile=ds.Tables[0].Rows[0]["tMobile"].ToString();
						sRelation=ds.Tables[0].Rows[0]["tRelation"].ToString();
						// btnOK_Click later reads "Relation" from session, so this block must have
						// run in the same session before a submit.
						Session["OwnerId"]=sOwnerId;
						Session["UnitNo"]=sUnitNo;
						Session["Name"]=sName;
						Session["NickName"]=sNickName;
						Session["Mobile"]=sMobile;
						Session["Relation"]=sRelation;
						Session["BuildingCode"]=ds.Tables[0].Rows[0]["tBuildingCode"].ToString();
						string strBuilding=ds.Tables[0].Rows[0]["tBuilding"].ToString();
						Session["Building"]=strBuilding;
						txtName.Text=sName;
						txtUnitNo.Text=sUnitNo;
						lblBuilding.Text=strBuilding;
						lblBuildingCode.Text=ds.Tables[0].Rows[0]["tBuildingCode"].ToString();
						lblManager.Text=ds.Tables[0].Rows[0]["bManager"].ToString();
						lblMobile.Text=ds.Tables[0].Rows[0]["tMobile"].ToString();

						// Joins building, unit number and name with two non-breaking spaces; for
						// example, building "B2", unit "301" and name "N" show as
						// B2&nbsp;&nbsp;301&nbsp;&nbsp;N.
						lblOwner.Text=ds.Tables[0].Rows[0]["tBuilding"].ToString()
							+"&nbsp;&nbsp;"+ds.Tables[0].Rows[0]["tUnitNo"].ToString()
							+"&nbsp;&nbsp;"+ds.Tables[0].Rows[0]["tName"].ToString();
					}
					Show_Table();
				}
			}
		}

		/// <summary>
		/// Runs the same filters twice, once per status, and hides each grid when its result has no
		/// rows.
		/// </summary>
		public void Show_Table()
		{
			// Filters come from the labels rather than the page fields, because the fields are
			// back at their defaults on each postback.
			Fill_QueryCond();
			DataSet ds = new DataSet();
			//未完成报事列表
			ds=repair.RepairRequest_List("RepairRequest",sBuildingCode,
				sName,sManager,"新建","");
			DataGrid.DataSource = ds.Tables[0];
			DataGrid.DataBind();
			if (ds.Tables[0].Rows.Count>0)
				DataGrid.Visible=true;
			else
			    DataGrid.Visible=false;
			//已完成报事
			ds=repair.RepairRequest_List("RepairRequest",sBuildingCode,
				sName,sManager,"完成","");
			DataGrid1.DataSource = ds.Tables[0];
			DataGrid1.DataBind();
			if (ds.Tables[0].Rows.Count>0)
				DataGrid1.Visible=true;
			else
				DataGrid1.Visible=false;
		}

		/// <summary>
		/// Label text is kept in view state, so these values survive from first load into later
		/// postbacks.
		/// </summary>
		public void Fill_QueryCond()
		{
			sName=txtName.Text.ToString();
			sUnitNo=txtUnitNo.Text.ToString();
			sBuilding=lblBuilding.Text.ToString();
			sBuildingCode=lblBuildingCode.Text.ToString();
			sManager=lblManager.Text.ToString();
		}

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
		/// <summary>
		/// Rejects empty content with an alert. Otherwise it inserts the request, and on a positive
		/// result it clears the box and rebinds both grids; a result of zero or less leaves the
		/// page as it was.
		/// </summary>
		protected void btnOK_Click(object sender, System.EventArgs e)
		{
			sName=txtName.Text.ToString();
			sBuildingCode=lblBuildingCode.Text.ToString();
			sBuilding=lblBuilding.Text.ToString();
			sMobile=lblMobile.Text.ToString();
			sUnitNo=txtUnitNo.Text.ToString();
			sRelation=Session["Relation"].ToString();
			// Code and solution are sent empty when a request is created.
			string sCode="";
			string sContent=txtContent.Text.ToString();
			string sSolve="";
			// Local time as text in 24-hour format to the second.
			string dt=System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			int AddResult=0;
			string sValidate="";
			if (sContent=="")
				sValidate+="维修内容不能为空。";
			if (sValidate=="")
			{
				AddResult=repair.RepairRequest_Insert(sBuildingCode,sBuilding,
					sUnitNo,sCode,sContent,sName,dt,sSolve,sMobile,sRelation);
				if (AddResult>0)
				{
					txtContent.Text="";
					Show_Table();
				}
			}
			else
			{
				// The validation text is placed unchanged inside a JavaScript alert call.
				Response.Write("<script>alert('"+sValidate+"')</script>");
			}
		}

		protected void btnReturn_Click(object sender, System.EventArgs e)
		{
			// Requires the session key "repair_request_h5_RetURL" to have been set earlier; if it
			// is unset, ToString throws.
			string strReturn=Session["repair_request_h5_RetURL"].ToString();
			Response.Redirect(strReturn);
		}
	}
}
