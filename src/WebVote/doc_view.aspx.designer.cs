namespace WebVote.WebVote
{
	public partial class doc_view
	{
		protected global::System.Web.UI.HtmlControls.HtmlForm form1;
		protected global::System.Web.UI.WebControls.Literal ltlDoc;
		protected global::System.Web.UI.WebControls.Literal ltlPic;
	}
}
