/*
 * Lets a resident look up a building's owner or staff list, and shows a fixed link to a PDF
 * preview page. Every load copies the building name and code from session into labels, and records
 * this page's URL under three session return keys. A query runs btnQuery_Click, then Show_Table,
 * then Fill_QueryCond, which turns the radio choice and the two text boxes into filters for
 * Owner_List_Query. The radio list also changes the caption of the first text box, because that
 * box feeds sUnitNo for the first choice and sRelation for the second.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using WebClassOne;

//表决系统住户首页面
namespace WebVote.MobileVote
{
	public class vote_owner_h5 : System.Web.UI.Page
	{
		public AboutVote vote = new AboutVote();

		public string sOwnerId="0";
		public string sClassCode;
		public string sClass;
		public string sFileName;
		public string sBuilding;
		public string sBuildingCode;
		public string sManager;
		public string sUnitNo;
		public string sRelation;
		public string sName;
		public string sProperty;

		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.WebControls.Label lblBuildingCode;
		protected System.Web.UI.HtmlControls.HtmlTable tabDsp;
		protected System.Web.UI.WebControls.Button btnReturn;
		protected System.Web.UI.WebControls.RadioButtonList rblProperty;
		protected System.Web.UI.HtmlControls.HtmlTable tabQuery;
		protected System.Web.UI.WebControls.Label lblUnitNo;
		protected System.Web.UI.WebControls.TextBox txtUnitNo;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.TextBox txtName;
		protected System.Web.UI.WebControls.Button btnQuery;
		protected System.Web.UI.WebControls.Literal ltlFile;
		protected System.Web.UI.WebControls.DataGrid DataGrid;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			Session["vote_vote_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
			Session["vote_pdf_h5_RetURL"]=Request.Url.AbsoluteUri.ToString();
			Session["vote_word_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
			// Runs on every request and requires "Building" and "BuildingCode" in session; if
			// either is missing, ToString throws.
			lblBuilding.Text=Session["Building"].ToString();
			lblBuildingCode.Text=Session["BuildingCode"].ToString();
			if (!IsPostBack)
			{
				// The link markup is written only on first load; the Literal keeps it across
				// postbacks through view state.
				tabDsp.Visible=true;
				string sHtml="";
				sHtml="<a target='_blank' href='pdf.html'>";
				sHtml+="在线预览PDF文件测试";
				sHtml+="</a>";
				ltlFile.Text=sHtml;
			}
		}
		public void Show_Table()
		{
			Fill_QueryCond();
			DataSet ds = new DataSet();
			// Filters by building name, not by code, and passes four filter arguments as empty
			// strings.
			ds=vote.Owner_List_Query("Owner",
				sBuilding,sName,sUnitNo,"","","","",
				sProperty,sRelation);
			DataGrid.DataSource = ds.Tables[0];
			DataGrid.DataBind();
			// The grid is shown even when the query returns no rows.
			DataGrid.Visible=true;
		}

		public void Fill_QueryCond()
		{
			sBuilding = lblBuilding.Text.ToString();
			sBuildingCode = lblBuildingCode.Text.ToString();
			// If neither radio item is selected, sProperty, sUnitNo and sRelation keep their
			// default of null.
			if (rblProperty.Items[0].Selected)
			{//业主
				sProperty = "业主";
				sUnitNo = txtUnitNo.Text.ToString();
				sRelation = "";
			}
			else if (rblProperty.Items[1].Selected)
			{//物业
				sProperty = "物业";
				sUnitNo = "";
				// For the staff choice, the unit box text is passed as the relation filter and the
				// unit filter is emptied.
				sRelation = txtUnitNo.Text.ToString();
			}
			sName=txtName.Text.ToString();
		}

		protected void btnReturn_Click(object sender, System.EventArgs e)
		{
			string strReturn=Session["vote_owner_h5_RetURL"].ToString();
			Response.Redirect(strReturn);
		}

		protected void btnQuery_Click(object sender, System.EventArgs e)
		{
			Show_Table();
		}

		/// <summary>
		/// Only the caption changes; the grid is not queried again until the query button is
		/// pressed.
		/// </summary>
		protected void rblProperty_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (rblProperty.Items[0].Selected)
			{//业主
				lblUnitNo.Text="栋室号";
			}
			else if (rblProperty.Items[1].Selected)
			{//物业
				lblUnitNo.Text="工种";
			}
		}
	}
}
