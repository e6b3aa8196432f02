/*
 * Edits one unit record, chosen by the id query parameter, whose unit number is the building
 * number, floor and room joined together. Every request checks the jusername session key and
 * redirects to login when it is missing, then copies the building and building code from session.
 * On first load the two dropdowns are bound to code lists for the building and preselected from
 * the unit row. The dropdown and floor change handlers rebuild the unit-number preview, and
 * btnOK_Click rebuilds the number itself, checks it and saves it through UnitNo_Update.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Util;

namespace WebVote.WebVote
{
	public class vote_unitnolist_edit : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.WebControls.Button Button1;
		protected System.Web.UI.HtmlControls.HtmlTable TABLE1;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.WebControls.TextBox txtBuilding;
		protected System.Web.UI.WebControls.TextBox txtBuildingCode;
		protected System.Web.UI.WebControls.Label lblId;
		protected System.Web.UI.WebControls.TextBox txtId;
		protected System.Web.UI.WebControls.Label lblBuildingNo;
		protected System.Web.UI.WebControls.DropDownList ddlBuildingNo;
		protected System.Web.UI.WebControls.Label lblFloor;
		protected System.Web.UI.WebControls.TextBox txtFloor;
		protected System.Web.UI.WebControls.Label lblRoomNo;
		protected System.Web.UI.WebControls.DropDownList ddlRoomNo;
		protected System.Web.UI.WebControls.Label lblUnitNo;
		protected System.Web.UI.WebControls.TextBox txtUnitNo;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.HtmlControls.HtmlTable TABLE2; 
		protected System.Web.UI.WebControls.HyperLink HyperLink2;
		protected System.Web.UI.WebControls.Button btnReturn2;
		public int AddResult;
		public int result;

		public WebClassOne.AboutSpell   clsSpell=new WebClassOne.AboutSpell();
		public WebClassOne.AboutVote    vote= new WebClassOne.AboutVote();     
		 
		protected void Page_Load(object sender, System.EventArgs e)
		{    
			//检查用户是否登录
			if (Session["jusername"]==null)
			{ 
				// Redirect with one argument ends the response, so the else branch never runs for
				// a request without that key.
				Response.Redirect("login.aspx");
			}
			else
			{ 
				string sBuilding=Session["Building"].ToString();			
				txtBuilding.Text=sBuilding;
				txtBuildingCode.Text=Session["BuildingCode"].ToString();
				if(!IsPostBack)
				{ 
					string sId=Convert.ToString(Request.QueryString["id"]);
					DataSet tmpds=new DataSet();
					// Row 0 is read below without a count check, so an id with no unit row throws.
					tmpds=vote.UnitNo_List("tUnitNo",sId); 
			
					txtId.Text=sId;

					DataSet ds=new DataSet();
					ds=vote.Code_List("tBuildingNo",sBuilding,"","");
					ddlBuildingNo.DataSource =ds.Tables[0].DefaultView;
					ddlBuildingNo.DataTextField=ds.Tables[0].Columns["tName"].ToString();
					ddlBuildingNo.DataValueField=ds.Tables[0].Columns["tCode"].ToString();
					ddlBuildingNo.DataBind();
					// The stored building number must be one of the bound tCode values, or setting
					// SelectedValue throws.
					ddlBuildingNo.SelectedValue= tmpds.Tables[0].Rows[0]["tBuildingNo"].ToString(); 
					ddlBuildingNo.Dispose();

					DataSet tmpds1=new DataSet();
					tmpds1=vote.Code_List("tRoomNo",sBuilding,"","");
					ddlRoomNo.DataSource =tmpds1.Tables[0].DefaultView;
					ddlRoomNo.DataTextField=tmpds1.Tables[0].Columns["tName"].ToString();
					// The room list uses tName for both text and value, so the stored tRoom must
					// match a room name.
					ddlRoomNo.DataValueField=tmpds1.Tables[0].Columns["tName"].ToString();
					ddlRoomNo.DataBind();
					ddlRoomNo.SelectedValue= tmpds.Tables[0].Rows[0]["tRoom"].ToString(); 
					ddlRoomNo.Dispose();
					txtFloor.Text=tmpds.Tables[0].Rows[0]["tFloor"].ToString();
					txtUnitNo.Text=tmpds.Tables[0].Rows[0]["tUnitNo"].ToString(); 
				}
			}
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

			// The id is upper-cased before the update.
			string sId=txtId.Text.ToString().ToUpper();
			string sBuildingNo=ddlBuildingNo.SelectedValue.ToString();
			string sFloor=txtFloor.Text.ToString(); 
			string sRoom=ddlRoomNo.SelectedItem.Value.ToString(); 
			// Plain concatenation: building 2, floor 03 and room 01 give 20301. The floor is used
			// as typed, so 3 and 03 give different unit numbers.
			string sUnitNo=sBuildingNo+sFloor+sRoom; 

			string sBuilding=txtBuilding.Text.ToString(); 
			string sBuildingCode=txtBuildingCode.Text.ToString(); 
			// Only whether the floor parses matters here; a blank or non-numeric floor is
			// rejected, and the unit number keeps the floor text as typed.
			int iNo=0; bool flag=int.TryParse(sFloor,out iNo); 
			if (!flag)
			{
				Label6.Text="楼层必须输入数字";  
			}
			else
			{ 
				if (sUnitNo.TrimEnd()=="")
				{
					Label6.Text="请输入栋室号";
				}
				else
				{
					AddResult=vote.UnitNo_Update(sId,sBuildingNo, sFloor, sRoom,sUnitNo, sBuilding,sBuildingCode);
					// Only a result of exactly 1 counts as saved. The label text never shows
					// because the redirect follows, and any other result goes to the login page.
					if(AddResult==1)
					{
						Label6.Text="保存成功，"; 
						Response.Redirect("vote_unitnolist.aspx");
					}
					else
					{
						Response.Redirect("login.aspx");
					}
				} 
			} 
		}

		protected void ddlBuildingNo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Uses the same composition as btnOK_Click. The save recomputes the number and does
			// not read txtUnitNo, so this text is only a preview.
			txtUnitNo.Text=ddlBuildingNo.SelectedValue.ToString()+txtFloor.Text.ToString()+ddlRoomNo.SelectedValue.ToString(); 
		}

		protected void txtFloor_TextChanged(object sender, System.EventArgs e)
		{
			txtUnitNo.Text=ddlBuildingNo.SelectedValue.ToString()+txtFloor.Text.ToString()+ddlRoomNo.SelectedValue.ToString(); 
		}

		protected void ddlRoomNo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			txtUnitNo.Text=ddlBuildingNo.SelectedValue.ToString()+txtFloor.Text.ToString()+ddlRoomNo.SelectedValue.ToString(); 
		}

		protected void btnReturn_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("vote_unitnolist.aspx");
		}

		 
	}
}
