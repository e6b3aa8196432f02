namespace WebVote.AboutAdmin.AdminUser
{
	public partial class admin_User_passedit
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm Form1;
		protected global::System.Web.UI.HtmlControls.HtmlTable TABLE1;
		protected global::System.Web.UI.WebControls.Label Label1;
		protected global::System.Web.UI.WebControls.TextBox wordo;
		protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator1;
		protected global::System.Web.UI.WebControls.Label Label2;
		protected global::System.Web.UI.WebControls.TextBox wordn;
		protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator2;
		protected global::System.Web.UI.WebControls.Label Label3;
		protected global::System.Web.UI.WebControls.TextBox wordnr;
		protected global::System.Web.UI.WebControls.RequiredFieldValidator RequiredFieldValidator3;
		protected global::System.Web.UI.WebControls.Button Button1;
		protected global::System.Web.UI.HtmlControls.HtmlTable TABLE2;
		protected global::System.Web.UI.WebControls.Label Label6;
		protected global::System.Web.UI.WebControls.HyperLink HyperLink2;
	}
}
