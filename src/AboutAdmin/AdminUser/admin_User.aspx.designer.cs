namespace WebVote.AboutAdmin.AdminUser
{
	public partial class admin_User
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
		protected global::System.Web.UI.WebControls.RadioButtonList rblIsValid;
		protected global::System.Web.UI.WebControls.DataGrid DataGridAdmin;
		protected global::System.Web.UI.WebControls.HyperLink HyperLink1;
		protected global::System.Web.UI.WebControls.Button btnOutput;
		protected global::System.Web.UI.WebControls.HyperLink lnkReturn;
	}
}
