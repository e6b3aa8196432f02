namespace WebVote.AboutAdmin.AdminUser
{
	public partial class admin_User_right
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
		protected global::System.Web.UI.HtmlControls.HtmlTable TABLE1;
		protected global::System.Web.UI.WebControls.Label Label1;
		protected global::System.Web.UI.WebControls.Label tUserName;
		protected global::System.Web.UI.WebControls.Label lblRemark;
		protected global::System.Web.UI.WebControls.Label tNote;
		protected global::System.Web.UI.WebControls.Label Label2;
		protected global::System.Web.UI.HtmlControls.HtmlTable TABLE3;
		protected global::System.Web.UI.WebControls.Label lblDistrict;
		protected global::System.Web.UI.WebControls.DropDownList ddlDistrict;
		protected global::System.Web.UI.WebControls.Label lblRegion;
		protected global::System.Web.UI.WebControls.DropDownList ddlRegion;
		protected global::System.Web.UI.WebControls.Button btnOK;
		protected global::System.Web.UI.WebControls.Label lblUnitList;
		protected global::System.Web.UI.WebControls.DataGrid DataGrid;
		protected global::System.Web.UI.WebControls.Label lblTotal;
		protected global::System.Web.UI.WebControls.Label lblSelect;
		protected global::System.Web.UI.WebControls.Button Button1;
		protected global::System.Web.UI.WebControls.Label lblDistrictList;
		protected global::System.Web.UI.WebControls.Label lblTradeList;
		protected global::System.Web.UI.WebControls.Label eid;
		protected global::System.Web.UI.WebControls.Label eword;
		protected global::System.Web.UI.HtmlControls.HtmlTable TABLE2;
		protected global::System.Web.UI.WebControls.Label Label6;
		protected global::System.Web.UI.WebControls.HyperLink HyperLink2;
		protected global::System.Web.UI.WebControls.HyperLink HyperLink1;
	}
}
