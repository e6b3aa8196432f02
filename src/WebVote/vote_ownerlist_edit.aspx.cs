/*
 * Edits one owner of the current building, reached with the owner id in the query string. Each
 * request first requires a logged-in session whose model list contains the owners' committee
 * management entry. The first request then loads the owner row, binds the building-number, room,
 * unit and kind lists from code tables, and copies owner and unit values into the form. Changing
 * the unit reloads that unit's detail into the dependent fields, and saving validates floor, name
 * and duplicates before calling Owner_Update.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;

namespace WebVote.WebVote
{
	/// <summary>
	/// vote_ownerlist_edit 的摘要说明。
	/// </summary>
	public class vote_ownerlist_edit : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
		protected System.Web.UI.HtmlControls.HtmlTable TABLE1;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.WebControls.TextBox txtBuilding;
		protected System.Web.UI.WebControls.TextBox txtBuildingCode;
		protected System.Web.UI.WebControls.Label lblId;
		protected System.Web.UI.WebControls.TextBox txtId;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.Label lblNickName;
		protected System.Web.UI.WebControls.TextBox txtNickName;
		protected System.Web.UI.WebControls.Label lblMobile;
		protected System.Web.UI.WebControls.TextBox txtMobile;
		protected System.Web.UI.WebControls.TextBox txtPassword;
		protected System.Web.UI.WebControls.TextBox txtIdentifyCode;
		protected System.Web.UI.WebControls.Label lblRemark;
		protected System.Web.UI.WebControls.TextBox txtRemark;
		protected System.Web.UI.WebControls.Label lblOwnerList;
		protected System.Web.UI.WebControls.TextBox txtOwnerList;
		protected System.Web.UI.WebControls.Label lblManager;
		protected System.Web.UI.WebControls.DropDownList ddlManager;
		protected System.Web.UI.WebControls.Label lblVote;
		protected System.Web.UI.WebControls.DropDownList ddlVote;
		protected System.Web.UI.WebControls.Label lblBuildingNo;
		protected System.Web.UI.WebControls.DropDownList ddlBuildingNo;
		protected System.Web.UI.WebControls.Label lblFloor;
		protected System.Web.UI.WebControls.TextBox txtFloor;
		protected System.Web.UI.WebControls.Label lblRoomNo;
		protected System.Web.UI.WebControls.DropDownList ddlRoomNo;
		protected System.Web.UI.WebControls.Label lblUnitNo;
		protected System.Web.UI.WebControls.DropDownList ddlUnitNo;
		protected System.Web.UI.WebControls.Label lblArea;
		protected System.Web.UI.WebControls.TextBox txtArea;
		protected System.Web.UI.WebControls.Label lblKind;
		protected System.Web.UI.WebControls.DropDownList ddlKind;
		protected System.Web.UI.WebControls.Label lblAmount1;
		protected System.Web.UI.WebControls.TextBox txtAmount1;
		protected System.Web.UI.WebControls.Label lblAmount2;
		protected System.Web.UI.WebControls.TextBox txtAmount2;
		protected System.Web.UI.WebControls.Label lblAmount3;
		protected System.Web.UI.WebControls.TextBox txtAmount3;
		protected System.Web.UI.WebControls.Label lblAmount4;
		protected System.Web.UI.WebControls.TextBox txtAmount4;
		protected System.Web.UI.WebControls.Label lblUserPower;
		protected System.Web.UI.WebControls.DropDownList ddlUserPower;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.Label Label6;
		protected System.Web.UI.HtmlControls.HtmlTable TABLE2;
		protected System.Web.UI.WebControls.HyperLink HyperLink2;
		protected System.Web.UI.WebControls.HyperLink HyperLink1;

		public   WebClassOne.AboutSpell  clsSpell  = new AboutSpell();
		public   WebClassOne.AboutVote  vote  = new AboutVote();
		public int AddResult=0;
		public int result=0;


		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (Session["jusername"]==null)
			{
				// Response.Redirect with one argument ends the response, so the rest of Page_Load
				// does not run without a login.
				Response.Redirect("login.aspx");
			}
			else
			{
				// Access is granted when the required entry occurs anywhere in the session's model
				// string. Otherwise the script redirects to login and Response.End stops the page.
				if (Session["tUserWebModel"].ToString().IndexOf("业委会信息管理") == -1)
				{
					Response.Write("<script>alert('无权限，请重新登录！');window.location.href='login.aspx'</script>");
					Response.End();
				}
				string sBuilding;
				sBuilding = Session["Building"].ToString();
				// The building name and code are refilled from session on every request, so
				// btnOK_Click always reads the session's building.
				txtBuilding.Text=sBuilding ;
				txtBuildingCode.Text=Session["BuildingCode"].ToString() ;

				if (!IsPostBack)
				{
					string strId=Convert.ToString( Request.QueryString["id"]);
					System.Data.DataSet ds;
					ds=new System.Data.DataSet();
					ds= vote.Owner_List("tOwner",strId );
					txtId.Text=strId;

					string sUnitNo;
					// The owner query must return at least one row; Rows[0] throws on an empty
					// result.
					sUnitNo=ds.Tables[0].Rows[0]["tUnitNo"].ToString();

					//buildingno
					System.Data.DataSet ds_BuildingNo;
					ds_BuildingNo=new System.Data.DataSet();      
					ds_BuildingNo=vote.Code_List("tBuildingNo",sBuilding,"","");	//已经是代码，2008-05-08
					
					ddlBuildingNo.DataSource=ds_BuildingNo.Tables[0].DefaultView;    
					ddlBuildingNo.DataTextField=ds_BuildingNo.Tables[0].Columns["tName"].ToString();
					// Building numbers use tCode as their value, while the room and kind lists
					// below use tName. The stored owner values must match those columns.
					ddlBuildingNo.DataValueField=ds_BuildingNo.Tables[0].Columns["tCode"].ToString();	
					ddlBuildingNo.DataBind();
					// Setting SelectedValue to a value missing from the bound list throws, so the
					// owner's stored building number must exist in this building's code list.
					ddlBuildingNo.SelectedValue=ds.Tables[0].Rows[0]["tBuildingNo"].ToString();   
					ddlBuildingNo.Dispose();  

					//room
					System.Data.DataSet ds_roomno;
					ds_roomno=new System.Data.DataSet();      
					ds_roomno=vote.Code_List("tRoomNo",sBuilding,"","");
					
					ddlRoomNo.DataSource=ds_roomno.Tables[0].DefaultView;    
					ddlRoomNo.DataTextField=ds_roomno.Tables[0].Columns["tName"].ToString();
					ddlRoomNo.DataValueField=ds_roomno.Tables[0].Columns["tName"].ToString();	
					ddlRoomNo.DataBind();
					ddlRoomNo.SelectedValue=ds.Tables[0].Rows[0]["tRoom"].ToString();   
					ddlRoomNo.Dispose();  

					//unitno
					System.Data.DataSet dsUnitNo;
					dsUnitNo=new System.Data.DataSet();      
					// The unit list is filtered only by building name; value and text are both
					// tUnitNo.
					dsUnitNo=vote.UnitNo_List_Query("tUnitNo",sBuilding,"");   
					ddlUnitNo.DataSource=dsUnitNo.Tables[0].DefaultView;    
					ddlUnitNo.DataTextField=dsUnitNo.Tables[0].Columns["tUnitNo"].ToString();
					ddlUnitNo.DataValueField=dsUnitNo.Tables[0].Columns["tUnitNo"].ToString();

					ddlUnitNo.DataBind();
					ddlUnitNo.SelectedValue=ds.Tables[0].Rows[0]["tUnitNo"].ToString();   
					ddlUnitNo.Dispose(); 

					//kind
					System.Data.DataSet ds_kind1;
					ds_kind1=new System.Data.DataSet();      
					ds_kind1=vote.Code_List("tKind",sBuilding,"","");
					ddlKind.DataSource=ds_kind1.Tables[0].DefaultView;    
					ddlKind.DataTextField=ds_kind1.Tables[0].Columns["tName"].ToString();
					ddlKind.DataValueField=ds_kind1.Tables[0].Columns["tName"].ToString();
					ddlKind.DataBind();
					// The kind list is bound without a selection here; it is selected at the end
					// from the unit's detail, not from the owner row.
					ddlKind.Dispose();

					//RBAC
					int i=0;
					// Every item is compared, so if several share the stored power value, the last
					// match stays selected.
					for(i=0 ;i<=ddlUserPower.Items.Count-1;i++)
					{
						if (ddlUserPower.Items[i].Value ==ds.Tables[0].Rows[0]["nUserPower"].ToString()) 
							ddlUserPower.SelectedIndex=i;						
					} 
					

					txtName.Text=ds.Tables[0].Rows[0]["tName"].ToString();
					txtNickName.Text=ds.Tables[0].Rows[0]["tNickName"].ToString();
					txtMobile.Text=ds.Tables[0].Rows[0]["tMobile"].ToString();
					txtPassword.Text=ds.Tables[0].Rows[0]["tPassword"].ToString();
					txtIdentifyCode.Text=ds.Tables[0].Rows[0]["tIdentifyCode"].ToString();
					txtFloor.Text=ds.Tables[0].Rows[0]["tFloor"].ToString();

					txtRemark.Text=ds.Tables[0].Rows[0]["tRemark"].ToString();

					txtOwnerList.Text=ds.Tables[0].Rows[0]["tOwnerList"].ToString();
					// The owner's boolean flags map to list value "1" for true and "2" for false.
					// btnOK_Click maps them back to "-1" and "0".
					if (Convert.ToBoolean(ds.Tables[0].Rows[0]["bManager"])==true)  
						ddlManager.SelectedValue="1";  
					else ddlManager.SelectedValue="2";  
					if (Convert.ToBoolean(ds.Tables[0].Rows[0]["bVote"])) ddlVote.SelectedValue="1"; else ddlVote.SelectedValue="2";

					//-----------------
					dsUnitNo=new System.Data.DataSet();      
					// The unit detail query, keyed by the owner's stored unit number, supplies the
					// area, amounts and kind shown in the form.
					dsUnitNo=vote.UnitNo_Detail("tUnitNo",sUnitNo);

					// Values are shown with two decimals, for example an area of 85.5 appears as
					// "85.50".
					txtArea.Text=String.Format("{0:F2}", dsUnitNo.Tables[0].Rows[0]["nArea"]);
					txtAmount1.Text=String.Format("{0:F2}", dsUnitNo.Tables[0].Rows[0]["mAmount1"]);
					txtAmount2.Text=String.Format("{0:F2}", dsUnitNo.Tables[0].Rows[0]["mAmount2"]);
					txtAmount3.Text=String.Format("{0:F2}", dsUnitNo.Tables[0].Rows[0]["mAmount3"]);
					txtAmount4.Text=String.Format("{0:F2}", dsUnitNo.Tables[0].Rows[0]["mAmount4"]);

					string vUnitKind = dsUnitNo.Tables[0].Rows[0]["tKind"].ToString();
					ddlKind.SelectedValue =vUnitKind;
					
				}
			}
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

			// The id, name, nickname and building code are upper-cased before validation and
			// saving.
			string id=txtId.Text.ToString().ToUpper();
			string name=txtName.Text.ToString().ToUpper();
			string nickname=txtNickName.Text.ToString().ToUpper();
			string mobile=txtMobile.Text.ToString();
			string password=txtPassword.Text.ToString();
			string identifycode=txtIdentifyCode.Text.ToString();
			string buildingno=ddlBuildingNo.SelectedValue.ToString();
			string floor=txtFloor.Text.ToString();
			string roomno=ddlRoomNo.SelectedItem.Value.ToString();
			string unitno=ddlUnitNo.SelectedItem.Value.ToString();
			string remark=txtRemark.Text.ToString();

			string buildingCode=txtBuildingCode.Text.ToString().ToUpper();
			string building=txtBuilding.Text.ToString();   

			//是否物业管理人员
			string manager=ddlManager.SelectedItem.Value.ToString();
			// "1" becomes "-1" and "2" becomes "0". Any other value passes through unchanged.
			switch(manager)
			{
					case "1":manager="-1";break;
					case "2":manager="0";break;
			}


			//修改业主信息依据的面积
			string area=txtArea.Text.ToString();      
			
			string txt_Amount1=txtAmount1.Text.ToString();       
			string txt_Amount2=txtAmount2.Text.ToString();       
			string txt_Amount3=txtAmount3.Text.ToString();       
			string txt_Amount4=txtAmount4.Text.ToString();       

		
			//用的业主分户帐的科韵
			string kind=ddlKind.SelectedItem.Value.ToString();        

			 
			//投票人小区户号信息                                        
			string sVote=ddlVote.SelectedItem.Value.ToString();
			switch(sVote)
			{
				case "1":sVote="-1";break;
				case "2":sVote="0";break;
			}
			string ownerList=txtOwnerList.Text.ToString();

			string sUserName=Session["jusername"].ToString();   //取得操作员帐号   
			string sCreateTime = System.Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss");
			
			// Computer name and browser are always sent as "0".
			string sComputerName="0";
			string sBrowser="0";
			
		
 
			int ffloor=0;            
			// The floor text must parse as an int, for example "12" passes and "12A" or an empty
			// box stops the save with a message.
			bool IsFloor=int.TryParse(floor,out ffloor);

			if (IsFloor !=true)
			{
				Label6.Text="楼层必须输入数字";
			} 
			else
			{
				// TrimEnd with an empty array removes trailing white space, so a name of only
				// spaces is rejected.
				if (name.TrimEnd(new char[]{})=="")
				{
					Label6.Text="请输入业主姓名";
				}
				else
				{
					// The duplicate check on building, unit, name and mobile runs before the vote
					// check. Either hit only sets Label6 and nothing is saved.
					if (vote.Get_Mobile_Double(id,building,unitno,name,mobile))
					{
						Label6.Text="小区+栋室号+用户名+手机号不能重复";
					}
					else
					{
						// The vote-right duplicate check applies only when the owner is given the
						// vote; clearing it skips the check.
						if (sVote=="-1" && vote.Get_Vote_Double(id,building,unitno,"-1"))
						{
							Label6.Text="小区+栋室号+投票权不能重复";						
						}
						else
						{
							// The user power value is converted with Convert.ToInt32, so a
							// non-numeric selected value throws here.
							AddResult=vote.Owner_Update(id,name,nickname,mobile,password,identifycode,buildingno,floor,roomno,unitno,remark,manager,buildingCode,building,area,sVote,ownerList,sComputerName, sBrowser,txt_Amount1,txt_Amount2,txt_Amount3,txt_Amount4,kind,Convert.ToInt32 (ddlUserPower.SelectedValue.Trim()),sUserName,sCreateTime);

							// A result of 1 returns to the owner list, and the message set just
							// before is not shown after the redirect. Any other result sends the
							// user to the login page.
							if (AddResult ==1)        
							{       
								Label6.Text="保存成功，";
								Response.Redirect("vote_ownerlist.aspx");
							}
							else
							{
						
								Response.Redirect("login.aspx");
							}
						}

					}
				}
			}
		
		}


		/// <summary>
		/// Selecting another unit copies its building number, room, floor, area, amounts and kind
		/// into the form. Each copied value must exist in its bound dropdown, or setting
		/// SelectedValue throws.
		/// </summary>
		protected void ddlUnitNo_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			string strUnitNo;
			strUnitNo=ddlUnitNo.SelectedValue.ToString();

			System.Data.DataSet dsUnitNo;
			dsUnitNo=new System.Data.DataSet();      
			dsUnitNo=vote.UnitNo_Detail("tUnitNo",strUnitNo);   

			ddlBuildingNo.SelectedValue=dsUnitNo.Tables[0].Rows[0]["tBuildingNo"].ToString();       
			ddlRoomNo.SelectedValue=dsUnitNo.Tables[0].Rows[0]["tRoom"].ToString();       
			txtFloor.Text=dsUnitNo.Tables[0].Rows[0]["tFloor"].ToString();
			//面积、金额和科目随新房号
			txtArea.Text=String.Format("{0:F2}", dsUnitNo.Tables[0].Rows[0]["nArea"]);
			txtAmount1.Text=String.Format("{0:F2}", dsUnitNo.Tables[0].Rows[0]["mAmount1"]);
			txtAmount2.Text=String.Format("{0:F2}", dsUnitNo.Tables[0].Rows[0]["mAmount2"]);
			txtAmount3.Text=String.Format("{0:F2}", dsUnitNo.Tables[0].Rows[0]["mAmount3"]);
			txtAmount4.Text=String.Format("{0:F2}", dsUnitNo.Tables[0].Rows[0]["mAmount4"]);
			ddlKind.SelectedValue=dsUnitNo.Tables[0].Rows[0]["tKind"].ToString();
		}


	}
}
