/*
 * Renders, on first load, the signed-in owner's profile and a grid of evaluation records from
 * EvaluationRecord_List_UnAudit, with every row's checkbox ticked, and lets the user stamp a title
 * onto the ticked records. Page_Load stores this page's URL under six return-URL session keys,
 * loads the owner row for Session["OwnerId"] and caches its fields in session. btnOK_Click later
 * reads CheckOper, Building and BuildingCode back from session, so those keys must be in place
 * before it runs. It checks the title, sums Add_Selection over every grid row, reports the count
 * and rebinds the grid through Show_Table.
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
	public class cp_audit_h5 : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form2;		 
		protected System.Web.UI.WebControls.Label lblOwnerId;
		protected System.Web.UI.WebControls.Label lblManager;
		protected System.Web.UI.WebControls.Label lblMobile;
		protected System.Web.UI.WebControls.Label txtUnitNo;
		protected System.Web.UI.WebControls.Label txtName;
		protected System.Web.UI.WebControls.Label lblDate;
		protected System.Web.UI.WebControls.Label txtCheckDate;
		protected System.Web.UI.WebControls.Label lblBuildingCode;
		protected System.Web.UI.WebControls.Label lblBuilding;

		/// <summary>
		/// Read from the WebVote.EvaluationPicPath app setting each time the page is constructed,
		/// with every pair of backslashes collapsed to one. If the setting is missing, ToString
		/// throws before Page_Load runs.
		/// </summary>
		public string sCpPicPath=System.Configuration.ConfigurationSettings.AppSettings["WebVote.EvaluationPicPath"].ToString().Replace("\\\\","\\");
		public WebClassOne.AboutEvaluation   evaluation= new WebClassOne.AboutEvaluation();
		public WebClassOne.AboutVote    vote= new WebClassOne.AboutVote();
		protected System.Web.UI.WebControls.DataGrid DataGrid;
		protected System.Web.UI.WebControls.Label lblAuditTitle;
		protected System.Web.UI.WebControls.TextBox txtAuditTitle;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.Button btnReturn;
		protected System.Web.UI.WebControls.Button btnOK;
      
		public string sOwnerId="0";
		public string sCreateOper="";public string sCheckOper="";
		public string sUnitNo="";
		public string sNickName="";
		public string sBuilding="";
		public string sBuildingCode=""; public string sManager="";
		public string sMobile="";  public string sRelation="";
		public string sCheckDate="";
		public string sEvaluationLogId="";

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Runs on every request, postbacks included, so each of these return-URL keys always
			// holds this page's absolute URL.
			Session["cp_add_h5_RetURL"]=Request.Url.AbsoluteUri.ToString(); 
			Session["cp_pic_edit_h5_RetURL"]=Request.Url.AbsoluteUri.ToString(); 
			Session["cp_pic_h5_RetURL"]=Request.Url.AbsoluteUri.ToString(); 
			Session["cp_edit_h5_RetURL"]=Request.Url.AbsoluteUri.ToString(); 
			Session["cp_pic_result_h5_RetURL"]=Request.Url.AbsoluteUri.ToString(); 
			Session["cp_result_query_h5_RetURL"]=Request.Url.AbsoluteUri.ToString();
			if(!IsPostBack)
			{
				// Session["OwnerId"] must be set before the first load; a missing key makes
				// ToString throw.
				sOwnerId=Session["OwnerId"].ToString();  
				lblOwnerId.Text=sOwnerId; 
		
				//户主资料
				DataSet tmpds=vote.Owner_List("tOwner",sOwnerId);
				// With no owner row, the labels stay blank and no session values are refreshed,
				// but the grid is still bound below.
				if(tmpds.Tables[0].Rows.Count==0)
				{ 
				}
				else
				{     
					sUnitNo=tmpds.Tables[0].Rows[0]["tUnitNo"].ToString();
                    sCheckOper = tmpds.Tables[0].Rows[0]["tName"].ToString();
					sNickName=tmpds.Tables[0].Rows[0]["tNickName"].ToString();
					sMobile=tmpds.Tables[0].Rows[0]["tMobile"].ToString();
					sRelation=tmpds.Tables[0].Rows[0]["tRelation"].ToString();
					// These values outlive the request. btnOK_Click reads CheckOper, Building and
					// BuildingCode from here, so a first load that found no owner row leaves them
					// unset or stale.
					Session["OwnerId"]=sOwnerId;  
					Session["UnitNo"]=sUnitNo;  
					Session["CheckOper"]=sCheckOper;  
					Session["NickName"]=sNickName;   
					Session["Mobile"]=sMobile;   	
					Session["Relation"]=sRelation;   					
					Session["BuildingCode"]=tmpds.Tables[0].Rows[0]["tBuildingCode"].ToString();   
					// This local shadows the sBuilding field, so the field stays empty until
					// btnOK_Click assigns it.
					string sBuilding=tmpds.Tables[0].Rows[0]["tBuilding"].ToString();
					Session["Building"]=sBuilding;
					txtName.Text=sCheckOper;
					txtUnitNo.Text=sUnitNo;
					lblBuilding.Text=sBuilding;
					lblBuildingCode.Text=tmpds.Tables[0].Rows[0]["tBuildingCode"].ToString();
					lblManager.Text=tmpds.Tables[0].Rows[0]["bManager"].ToString(); 
					lblMobile.Text=tmpds.Tables[0].Rows[0]["tMobile"].ToString();  
					// The check date is the server's current date formatted as yyyy-MM-dd.
					Session["CheckDate"]=Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");
					sCheckDate=Session["CheckDate"].ToString();
					txtCheckDate.Text=sCheckDate;
				}  

				Show_Table();
			}
		}
		 
		/// <summary>
		/// Either row count binds the first table the same way, so an empty result shows an empty
		/// grid. After binding, every row's SelectCheckBox is ticked, so all listed records start
		/// out selected.
		/// </summary>
		public void  Show_Table()
		{
			
			DataSet ds=evaluation.EvaluationRecord_List_UnAudit("EvaluationRecord");
			if (ds.Tables[0].Rows.Count==0)
			{
				DataGrid.DataSource=ds.Tables[0];
				DataGrid.DataBind(); 
			}
			else
			{
				DataGrid.DataSource=ds.Tables[0];
				DataGrid.DataBind();   
			}
			ds=null;
			GC.Collect();  

			CheckBox tmpchkselectflag;
			foreach (DataGridItem myitem in DataGrid.Items)
			{ 
				// Each item template must contain a control with ID SelectCheckBox; if FindControl
				// returns null, setting Checked throws.
				tmpchkselectflag=(CheckBox)myitem.FindControl("SelectCheckBox");
				tmpchkselectflag.Checked=true; 
			}
		}

		 

		protected void btnReturn_Click(object sender, System.EventArgs e)
		{
			string returnPath=Session["cp_audit_h5_RetURL"].ToString(); 
			Response.Redirect(returnPath);
		}

		protected void btnOK_Click(object sender, System.EventArgs e)
		{
			string sAuditTitle=txtAuditTitle.Text.ToString();
			// The audit time is the server's current time as yyyy-MM-dd HH:mm:ss, shared by every
			// row updated in this click.
			string sAuditDate=Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss");
			string sAuditOper=Session["CheckOper"].ToString();
			sBuilding=Session["Building"].ToString();
			sBuildingCode=Session["BuildingCode"].ToString(); 
			string myError="";			
			int iSum=0;  
			DataGridItem myItem;
			CheckBox tmpchkselectflag;
			foreach(Object o in DataGrid.Items) 
			{
				myItem=(DataGridItem)o;
				tmpchkselectflag=(CheckBox)myItem.FindControl("SelectCheckBox");
				if (tmpchkselectflag!=null)
				{
					if(tmpchkselectflag.Checked)
					{
						iSum=iSum+1;  
					}
				}
			}  
			myError="";
			// A blank title is the only check. On failure the message goes to lblMsg and no record
			// is updated.
			if(sAuditTitle=="")	myError+="发布标题不能为空！";
			
			if(myError=="")
			{ 
				int iCount=0;
				foreach(Object o in DataGrid.Items) 
				{
					myItem=(DataGridItem)o;
					// Add_Selection returns 0 for unticked rows, so iCount is the sum of the
					// update results for ticked rows; for example, three ticked rows each
					// returning 1 give 3.
					iCount=iCount+Add_Selection(myItem,sAuditOper,sAuditDate,sAuditTitle);
				}

				myError="成功发布"+iCount.ToString()+"个问题！";
				// The count is reported in a script alert written into the response. The grid is
				// then reloaded, and every checkbox is ticked again.
				Response.Write("<script>alert('"+myError+"')</script>"); 
				Show_Table(); 
			}
			else
			{
				lblMsg.Text=myError;
			} 
		}
		//检查项
		private int Add_Selection(DataGridItem item,string sAuditOper,string sAuditDate,string sAuditTitle)
		{
			int result=0; 
			string sEvaluationRecordId=""; 
			CheckBox tmpchkselectflag=(CheckBox)item.FindControl("SelectCheckBox");
			if (tmpchkselectflag!=null)
			{
				if(tmpchkselectflag.Checked)
				{
					// The record id is the text of the grid's second cell, so the markup must keep
					// the id column at index 1.
					sEvaluationRecordId=item.Cells[1].Text;  
					// The update's return value is passed back unchanged as this row's share of
					// the published count.
					result=evaluation.EvaluationRecord_Update_AuditTitle(sEvaluationRecordId,sAuditOper,sAuditDate,sAuditTitle);
					if(result==1)
					{	
					} 
				}
			} 
			return result;
		}
		protected void btnExcel_Click(object sender, System.EventArgs e)
		{
		}
	}
}
