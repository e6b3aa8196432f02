/*
 * Lets a user look up an owner in the session's building, pick one and file a repair request for
 * that owner. A grid lists repair requests with status 新建 that match the current filter controls.
 * Page_Load fills the labels from the session owner and caches that owner's fields in session.
 * btnQuery_Click searches owners by unit number or name into a radio list; choosing one, or
 * getting a single match, fills the labels that btnOK_Click reads back to build the insert.
 * Show_Table always reruns Fill_QueryCond, so the grid filter comes from the controls and not from
 * fields set earlier.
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
	public class repair_applicate_h5 : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form2;
		protected System.Web.UI.WebControls.Label lblBuildingCode;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.WebControls.Label lblUnitNo;
		protected System.Web.UI.WebControls.TextBox txtUnitNoQ;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.TextBox txtNameQ;
		protected System.Web.UI.HtmlControls.HtmlTable tabQuery;
		protected System.Web.UI.WebControls.Button btnReturn2;
		protected System.Web.UI.WebControls.Button btnQuery;
		protected System.Web.UI.WebControls.RadioButtonList rblOwner;
		protected System.Web.UI.HtmlControls.HtmlTable tabApplicate;
		protected System.Web.UI.WebControls.Label txtName;
		protected System.Web.UI.WebControls.Label lblOwnerId;
		protected System.Web.UI.WebControls.Label lblManager;
		protected System.Web.UI.WebControls.Label lblMobile;
		protected System.Web.UI.WebControls.Label txtUnitNo;
		protected System.Web.UI.WebControls.Label lblContent;
		protected System.Web.UI.WebControls.TextBox txtContent;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.HtmlControls.HtmlTable tabEdit;
		protected System.Web.UI.WebControls.Button btnReturn;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.DataGrid DataGrid;
		protected System.Web.UI.WebControls.DataGrid DataGrid1; 

		public WebClassOne.AboutRepair    repair= new WebClassOne.AboutRepair();     
		public WebClassOne.AboutVote    vote= new WebClassOne.AboutVote();     
		public string sOwnerId="0";
		public string sCreateOper="";
		public string sName=""; public string sUnitNo="";
		public string sNickName="";
		public string sBuilding="";
		public string sBuildingCode=""; public string sManager="";
		public string sMobile="";  public string sRelation="";

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on every request, so this key always holds this page's absolute URL.
			Session["repair_detail_h5_RetURL"]=Request.Url.AbsoluteUri.ToString();
			if(!IsPostBack)
			{
				// Session["OwnerId"] must exist before the first load, or ToString throws.
				sOwnerId=Session["OwnerId"].ToString();  
				lblOwnerId.Text=sOwnerId; 
		
				//户主资料
				DataSet tmpds=vote.Owner_List("tOwner",sOwnerId);
				if(tmpds.Tables[0].Rows.Count==0)
				{ 
				}
				else
				{     
					sUnitNo=tmpds.Tables[0].Rows[0]["tUnitNo"].ToString();
					sName=tmpds.Tables[0].Rows[0]["tName"].ToString();
					sNickName=tmpds.Tables[0].Rows[0]["tNickName"].ToString();
					sMobile=tmpds.Tables[0].Rows[0]["tMobile"].ToString();
					sRelation=tmpds.Tables[0].Rows[0]["tRelation"].ToString();
					Session["OwnerId"]=sOwnerId;  
					Session["UnitNo"]=sUnitNo;  
					Session["Name"]=sName;  
					Session["NickName"]=sNickName;   
					Session["Mobile"]=sMobile;   	
					Session["Relation"]=sRelation;   					
					Session["BuildingCode"]=tmpds.Tables[0].Rows[0]["tBuildingCode"].ToString();   
					// This local shadows the sBuilding field; Fill_QueryCond later sets the field
					// from lblBuilding.
					string sBuilding=tmpds.Tables[0].Rows[0]["tBuilding"].ToString();
					Session["Building"]=sBuilding;
					txtName.Text=sName;
					// The unit label is cleared even though the owner row has a unit.
					// Fill_QueryCond reads this label, so the first grid query uses an empty unit
					// number.
					txtUnitNo.Text="";
					lblBuilding.Text=sBuilding;
					lblBuildingCode.Text=tmpds.Tables[0].Rows[0]["tBuildingCode"].ToString();
					lblManager.Text=tmpds.Tables[0].Rows[0]["bManager"].ToString(); 
					lblMobile.Text=tmpds.Tables[0].Rows[0]["tMobile"].ToString();  
				}  
				// DataGrid1 stays hidden until a query returns exactly one owner.
				DataGrid1.Visible=false;
	
				Show_Table();
			}
		}
		 
		/// <summary>
		/// The fields Page_Load set are overwritten by Fill_QueryCond before the query runs. The
		/// status argument is fixed to 新建.
		/// </summary>
		public void  Show_Table()
		{
			Fill_QueryCond();
			DataSet ds=repair.RepairRequest_List("RepairRequest",sBuildingCode,sName,sManager,"新建",sUnitNo);
			DataGrid.DataSource=ds.Tables[0];
			DataGrid.DataBind();   
			DataGrid.Visible=true;
		}

		public void Fill_QueryCond()
		{
			// The name comes from the query box txtNameQ, while the unit comes from the txtUnitNo
			// label and not from txtUnitNoQ.
			sName=txtNameQ.Text.ToString();
			sUnitNo=txtUnitNo.Text.ToString();
			sBuilding=lblBuilding.Text.ToString(); 
			sBuildingCode=lblBuildingCode.Text.ToString(); 
			sManager=lblManager.Text.ToString(); 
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
 
		protected void btnOK_Click(object sender, System.EventArgs e)
		{ 
			// Every insert value is read back from labels filled by Page_Load, the query or the
			// radio selection. No owner lookup happens here.
			sName=txtName.Text.ToString(); 
			sBuildingCode=lblBuildingCode.Text.ToString(); 
			sBuilding=lblBuilding.Text.ToString(); 
			sMobile=lblMobile.Text.ToString(); 
			sUnitNo=txtUnitNo.Text.ToString();  		
			// Relation comes from view state set by rblOwner_SelectedIndexChanged. If no owner was
			// picked from the list, it converts to an empty string.
			sRelation=Convert.ToString(ViewState["Relation"]);
			string sSolve="";  
			string sContent=txtContent.Text.ToString(); 
			// The code and solution are sent empty, and the creation time is the server's current
			// time as yyyy-MM-dd HH:mm:ss.
			string sCode=""; 
			string dCreateDate=System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");  
			int result=0;		
			string myError="";
			if (sContent=="")  myError+="维修内容不能为空。";
			if(myError=="")
			{ 			
				result=repair.RepairRequest_Insert(sBuildingCode, sBuilding, sUnitNo, sCode, sContent,sName,
					dCreateDate,sSolve,sMobile,sRelation);   
				// Only a positive insert result hides the owner list and entry table, clears the
				// content and refreshes the grid. A zero result leaves the form as it was, with no
				// message.
				if(result>0)
				{	
					rblOwner.Visible=false;
					tabApplicate.Visible=false;
					txtContent.Text="";
					Show_Table(); 
				}
			}
			else
				{Response.Write("<script>alert('"+myError+"')</script>");}
		}

		protected void btnReturn_Click(object sender, System.EventArgs e)
		{
			string returnPath=Session["repair_applicate_h5_RetURL"].ToString(); 
			Response.Redirect(returnPath);
		}


		protected void btnQuery_Click(object sender, System.EventArgs e)
		{
			// Session["Building"] must already exist; Page_Load sets it only when the session
			// owner's row was found.
			string sBuilding=Session["Building"].ToString(); 
			string sUnitNo=txtUnitNoQ.Text.ToString(); 
			string sName=txtNameQ.Text.ToString(); 
			string myError=""; 
			// At least one of unit number and name must be given.
			if (sUnitNo=="" && sName=="")  myError="栋室号和姓名不能同时为空。";

			if (myError!="")
			{Response.Write("<script>alert('"+myError+"')</script>");}
			else
			{
				DataSet ds=vote.Owner_List_Query("tOwner",sBuilding,sName,sUnitNo,
					"","","","","",""); 	
				rblOwner.DataSource =ds.Tables[0].DefaultView;
				// Binds the radio list to the tOwner and iId columns; if the result lacks either
				// column, the Columns lookup returns null and ToString throws.
				rblOwner.DataTextField=ds.Tables[0].Columns["tOwner"].ToString();
				rblOwner.DataValueField=ds.Tables[0].Columns["iId"].ToString();
				rblOwner.DataBind();	
				rblOwner.Visible=true;
				tabApplicate.Visible=false;
				// A single match is applied straight away, without a radio click. This path
				// neither sets ViewState["Relation"] nor shows tabApplicate.
				if (ds.Tables[0].Rows.Count==1)
				{
					txtName.Text=ds.Tables[0].Rows[0]["tName"].ToString();
					txtUnitNo.Text=ds.Tables[0].Rows[0]["tUnitNo"].ToString();
					lblManager.Text=ds.Tables[0].Rows[0]["bManager"].ToString(); 
					lblMobile.Text=ds.Tables[0].Rows[0]["tMobile"].ToString(); 
					DataGrid1.Visible=true;
					Show_Table();
				}
			}
		}

		protected void rblOwner_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The selected value is the owner iId bound in btnQuery_Click.
			sOwnerId=rblOwner.SelectedValue.ToString();
			//户主资料
			DataSet tmpds=vote.Owner_List("tOwner",sOwnerId);
			if(tmpds.Tables[0].Rows.Count !=0)
			{ 
				txtName.Text=tmpds.Tables[0].Rows[0]["tName"].ToString();
				txtUnitNo.Text=tmpds.Tables[0].Rows[0]["tUnitNo"].ToString();
				lblManager.Text=tmpds.Tables[0].Rows[0]["bManager"].ToString(); 
				lblMobile.Text=tmpds.Tables[0].Rows[0]["tMobile"].ToString(); 
				ViewState["Relation"]=tmpds.Tables[0].Rows[0]["tRelation"].ToString();
				rblOwner.Visible=false;
				// Only a found owner switches the page from the radio list to the entry table.
				tabApplicate.Visible=true;
				Show_Table();
			}		    		 
		}
	}
}
