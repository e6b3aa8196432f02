/*
 * Lets an inspector register one problem for the current inspection and attach pictures to it. On
 * first load FillControl reads the inspection context from session, fills the item and option
 * lists, and renders the pictures from CpPicList whose bSelected flag is false as a two-column
 * table, keeping their ids in lblPicList. Choosing an option looks up its score, picture rule and
 * standard code into labels. Saving reads those labels back, checks that an option and, when
 * required, pictures are present, inserts the record and returns to the list page.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing.Imaging;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;
using Newtonsoft.Json;

namespace WebVote.MobileVote
{
	/// <summary>
	/// cp_add_h5 的摘要说明。
	/// </summary>
	public class cp_add_h5 : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form2;
		protected System.Web.UI.WebControls.Label lblUnitNo;
		protected System.Web.UI.WebControls.Label lblCheckOper;
		protected System.Web.UI.WebControls.Label lblCheckDate;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.WebControls.Label lblBuildingCode;
	
		protected System.Web.UI.WebControls.Panel Panel2;

		public  AboutEvaluation   evaluation   = new  AboutEvaluation();
		public int AddResult=0;
		public int result=0;
		public string sNeedPic="";
		public string sItemCode="";
		public string sItemName="";
		public string sStandardCode="";
		public string sStandardName="";
		public string sOptionCode="";
		public string sOptionName="";

		public string sCheckDate     = "";    /*巡检日期*/
		public string sBuilding      = "";    /*楼宇名称*/
		public string sBuildingCode  = "";    /*楼宇代码*/

		public string sCheckOper     = "";    /*巡检员*/
		public string sUnitNo        = "";    //户号

		public string sEvaluationLogId     = "";    //每次巡检编码
		public string sScore="";    //分值
		protected System.Web.UI.WebControls.Button btnReturn2;
		protected System.Web.UI.WebControls.Literal ltlPic;
		protected System.Web.UI.WebControls.Label lblPicList;
		protected System.Web.UI.WebControls.Label lblItem;
		protected System.Web.UI.WebControls.DropDownList ddlItem;
		protected System.Web.UI.WebControls.Label lblOption;
		protected System.Web.UI.WebControls.DropDownList ddlOption;
		protected System.Web.UI.WebControls.TextBox txtOption;
		/// <summary>
		/// lblScore, lblStandardCode and lblNeedPic carry the chosen option's lookups from
		/// ddlOption_SelectedIndexChanged to btnOK_Click through view state, because the public
		/// string fields start empty on every request.
		/// </summary>
		protected System.Web.UI.WebControls.Label lblScore;
		protected System.Web.UI.WebControls.Label lblStandardCode;
		protected System.Web.UI.WebControls.Label lblMarketType;
		protected System.Web.UI.WebControls.Label lblNeedPic;
		protected System.Web.UI.WebControls.Label lblMsg;
		protected System.Web.UI.WebControls.Button btnReturn;
		protected System.Web.UI.WebControls.Button btnOK;


		protected void Page_Load(object sender, System.EventArgs e)
		{
			MaintainScrollPositionOnPostBack = true;


			if (!IsPostBack)
			{
				
				FillControl();
			}
			// Once an option has been chosen, lblScore is non-empty, so the free-text box stays
			// visible on every later postback.
			if (lblScore.Text.ToString() !="")
			{
				txtOption.Visible=true;
			}
		}

		protected void FillControl()
		{
			// Each session value must already be set by the calling page; a missing key makes
			// ToString throw.
			sCheckOper    =Session["CheckOper"].ToString();  
			sCheckDate    = Session["CheckDate"].ToString();         //巡检日期
			sBuilding     = Session["Building"].ToString();          //楼宇名称
			sBuildingCode = Session["BuildingCode"].ToString();      //楼宇代码
			sUnitNo       = Session["UnitNo"].ToString();            //户号

			lblUnitNo.Text     = sUnitNo;
			lblCheckOper.Text  = sCheckOper;
			lblCheckDate.Text  = sCheckDate;
			lblBuilding.Text  = sBuilding;
			lblBuildingCode.Text  = sBuildingCode;
			
			System.Data.DataSet ds;

			ds=new System.Data.DataSet();      
			ds= evaluation.CpItemList("tCpItem",sBuildingCode);
			// Only a text field is bound, so each item's value equals its text. The first item's
			// text then drives the initial option list.
			ddlItem.DataSource=ds.Tables[0].DefaultView;    
			ddlItem.DataTextField=ds.Tables[0].Columns["tName"].ToString();    
			ddlItem.DataBind();
			ds=null;

			sItemName=ddlItem.SelectedItem.Text.ToString();    

			System.Data.DataSet Detailds;
			Detailds=new System.Data.DataSet();      
			Detailds= evaluation.CpOptionList("tCpOption",sItemName,sBuildingCode);
			
			ddlOption.DataSource=Detailds.Tables[0].DefaultView;    
			ddlOption.DataTextField=Detailds.Tables[0].Columns["tName"].ToString();   
			// Option values come from tCode, which btnOK_Click compares against the fixed padded
			// code.
			ddlOption.DataValueField=Detailds.Tables[0].Columns["tCode"].ToString(); 
			ddlOption.DataBind();
			Detailds=null;

			sEvaluationLogId=Session["EvaluationLogId"].ToString();                 //每次巡检编码
			System.Data.DataSet ds_C;
			ds_C=new System.Data.DataSet(); 
			ds_C=	evaluation.EvaluationRecord_List("tEvaluationRecord",sEvaluationLogId);
			System.Data.DataTable tb_C=ds_C.Tables[0]; 
			string PicNum="";
			// Joins the tPicList values of every record in this inspection into one comma list,
			// for example "3,5" and "7" become "3,5,7". The trailing comma is removed only when
			// something was added.
			for (int i=0;i<tb_C.Rows.Count;i++)
			{                                                          
				PicNum=PicNum+tb_C.Rows[i]["tPicList"].ToString()+",";          
			}      
			if (PicNum!="") PicNum=PicNum.Substring(0,PicNum.Length-1);

			System.Data.DataSet ds_pic;
			System.Data.DataTable tb_pic;
			ds_pic=new System.Data.DataSet(); 
			tb_pic=new System.Data.DataTable(); 
			ds_pic=	evaluation.CpPicList("tCpPicList",sEvaluationLogId,PicNum);            //所有未登记过的照片，根据照片编号
			tb_pic=ds_pic.Tables[0];

			string item="<table id=\"lstPic\" cellSpacing=\"0\"  cellPadding=\"2\" width=\"100%\" align=\"center\" border=\"1\">";              
			int count=0;
			PicNum="";
			
			
			if (tb_pic.Rows.Count !=0)
			{
				for (int i=0;i<tb_pic.Rows.Count;i++)
				{                                            
					string tPicPath;
					tPicPath=tb_pic.Rows[i]["tPicPath"].ToString();
					
					// Only pictures with bSelected false are shown and collected, so every
					// displayed picture is attached when the record is saved.
					if (System.Convert.ToBoolean(tb_pic.Rows[i]["bSelected"])==false)				
					{
						// A row opens on even counts and closes on odd ones. With three pictures,
						// the first row gets two cells and the second row one cell, which the
						// filler below completes.
						if (count%2==0) item+="<tr align='center'>";
						item+="<td  align='center'  width='50%' >";
						item+= "  " + string.Format("<img src='" + tPicPath + "' Height='102px' Width='136px' >", i.ToString().PadLeft(4,'0'));
						item+="</td>";
						if (count%2==1) item+="</tr>";
						count=count+1;
						// The ids of the displayed pictures are gathered here and stored in
						// lblPicList, which btnOK_Click sends as the record's picture list.
						PicNum=PicNum+tb_pic.Rows[i]["iId"].ToString()+",";
					}
				}
				if (count%2==1)
				{
					item+="<td  align='center'>";
					item+="&nbsp;";
					item+="</td>";
					item+="</tr>";
				}

				if (PicNum!="") PicNum=PicNum.Substring(0,PicNum.Length-1);
			}
			item+="</table>";
			ltlPic.Text=item;
			lblPicList.Text=PicNum;
			ds_pic=null;

			GC.Collect();
		}

		#region Web Form Designer generated code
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
			string sPicList="";
			bool IsOK=true;
            string sClientTime = System.Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss");
			sCheckOper    = Session["CheckOper"].ToString();         //巡检员
			sCheckDate    = Session["CheckDate"].ToString();         //巡检日期
			sBuilding     = Session["Building"].ToString();          //楼宇名称
			sBuildingCode = Session["BuildingCode"].ToString(); 

			sEvaluationLogId= Session["EvaluationLogId"].ToString();  //每次巡检编码

			// The item name is read only for the assignment here; the insert uses the option code
			// and name.
			sItemName=ddlItem.SelectedItem.Text.ToString(); 
			sOptionCode=ddlOption.SelectedValue.ToString();	

			// Free text typed in txtOption takes priority over the dropdown text as the option
			// name.
			sOptionName=txtOption.Text.ToString();
			if (sOptionName=="")
			{
				sOptionName=ddlOption.SelectedItem.Text.ToString(); 
			}

			sScore=lblScore.Text.ToString();

			sNeedPic=lblNeedPic.Text.ToString();
			sStandardCode =lblStandardCode.Text.ToString();

			// No score yields "0". Otherwise the leading minus added in
			// ddlOption_SelectedIndexChanged is stripped, so "-5" becomes "5".
			if (sScore=="")
			{
				sScore="0";
			}
			else
			{
				sScore=sScore.Substring(1);
			}



			sPicList =lblPicList.Text.ToString(); 

			// An empty picture list is accepted only when lblNeedPic is exactly "0". If no option
			// change has filled lblNeedPic, it is empty and the save is refused with the message.
			if (sPicList=="")  
			{
				//检查照片
				if (sNeedPic=="0") 
				{
					IsOK=true; 	
				}
				else
				{
					lblMsg.Text="没有选择照片，请选择后保存！";
					IsOK=false; 
				}
			}
			else
			{
				IsOK=true; 
			}

			// When the selected option code equals this fixed space-padded value, only an alert is
			// written and nothing is saved.
			if (sOptionCode=="0000      ")  
			{               
				Response.Write("<script>alert('请选择项目及问题！')</script>");
			}
			else
			{
				if (sOptionName=="")  
				{               
					Response.Write("<script>alert('请选择项目及问题！')</script>");
				}
				else
				{
					if (IsOK)
					{
						lblMsg.Text="";
						// The insert must return 1 before the log's update time is set to the
						// server's current time and the page moves on.
						AddResult =evaluation.EvaluationRecord_Insert(sEvaluationLogId,sOptionCode,sOptionName,sCheckOper,sCheckDate,sPicList);

						if (AddResult ==1)        
						{       
							AddResult = evaluation.EvaluationLog_UpdtDate_Update(sEvaluationLogId, sClientTime);//更新EvaluationLog时间
							Response.Write("<script>alert('问题登记成功，请继续！')</script>");

							// The selection, free text, visibility and score are reset before the
							// redirect to the list page.
							ddlOption.ClearSelection();
							txtOption.Text="";
							txtOption.Visible=false;
							lblScore.Text="";

							Response.Redirect("cp_list_new_h5.aspx");
						}
						else
						{
						  
						}
					}
														

				}
			} 
			 
		}

		protected void ddlItem_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The option list is rebuilt only when a non-empty building code is in session. The
			// score, picture-rule and standard-code labels keep the previous option's values until
			// the option is changed again.
			if (Session["BuildingCode"] != null)      
			{                 
				if (Session["BuildingCode"].ToString() != "")
				{
					sItemName     = ddlItem.SelectedItem.Text.ToString();  
					sBuilding     = Session["Building"].ToString();          //楼宇名称
					sBuildingCode = Session["BuildingCode"].ToString();      //楼宇代码

					System.Data.DataSet Detailds;
					Detailds = new System.Data.DataSet();
					Detailds = evaluation.CpOptionList("tCpOption", sItemName, sBuildingCode);
				
					ddlOption.DataSource=Detailds.Tables[0].DefaultView;    
					ddlOption.DataTextField=Detailds.Tables[0].Columns["tName"].ToString();
					ddlOption.DataValueField=Detailds.Tables[0].Columns["tCode"].ToString();
					ddlOption.DataBind();
					Detailds=null;

					txtOption.Text="";
					// The written script moves the browser to the lblOption anchor after the
					// postback.
					Response.Write("<script>location.href = \"#lblOption\";</script>");
				}
			}
		}

		
		protected void btnReturn_Click(object sender, System.EventArgs e)
		{
			// The return target is whatever URL the opening page stored under this session key.
			string sURL=Session["cp_add_h5_RetURL"].ToString();
			Response.Redirect(sURL);

		}

		protected void ddlOption_SelectedIndexChanged(object sender, System.EventArgs e)
		{ 
			txtOption.Visible=true;

			sBuilding     = Session["Building"].ToString();          //楼宇名称
			sBuildingCode = Session["BuildingCode"].ToString();      //楼宇代码

			if (sBuildingCode.Trim()!="")
			{
				// All three lookups are keyed by the option's display text, not its code.
				sNeedPic=evaluation.Get_NeedPic(ddlOption.SelectedItem.Text.ToString());
				sScore  =evaluation.Get_Score(ddlOption.SelectedItem.Text.ToString());
				sStandardCode =evaluation.Get_StandardCode(ddlOption.SelectedItem.Text.ToString());

				// The score is stored with a leading minus, for example "5" becomes "-5", which
				// btnOK_Click strips again.
				lblScore.Text="-"+sScore;
				lblNeedPic.Text=sNeedPic;
				lblStandardCode.Text=sStandardCode;
			}
		}

		protected void txtOption_TextChanged(object sender, System.EventArgs e)
		{
		}

                    

	}
}
