namespace WebVote.MobileVote
{
    public partial class vote_parkfee_query_h5
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblTitle;
        protected global::System.Web.UI.HtmlControls.HtmlTable tabDsp;
        protected global::System.Web.UI.WebControls.Label lblCarNumber;
        protected global::System.Web.UI.WebControls.TextBox txtCarNumber;
        protected global::System.Web.UI.WebControls.Label lblUnitNo;
        protected global::System.Web.UI.WebControls.TextBox txtUnitNo;
        protected global::System.Web.UI.WebControls.Label lblParkNo;
        protected global::System.Web.UI.WebControls.TextBox txtParkNo;
        protected global::System.Web.UI.WebControls.Button btnReturn;
        protected global::System.Web.UI.WebControls.Button btnQuery;
        protected global::System.Web.UI.WebControls.DataGrid DataGrid;
    }
}
