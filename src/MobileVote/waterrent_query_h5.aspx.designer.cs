namespace WebVote.MobileVote
{
    public partial class waterrent_query_h5
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblTitle;
        protected global::System.Web.UI.WebControls.Button btnReturn;
        protected global::System.Web.UI.HtmlControls.HtmlTable tabQuery;
        protected global::System.Web.UI.WebControls.Label lblUnitNoQ;
        protected global::System.Web.UI.WebControls.TextBox txtUnitNoQ;
        protected global::System.Web.UI.WebControls.Button btnQuery;
        protected global::System.Web.UI.WebControls.RadioButtonList rblPeriod;
        protected global::System.Web.UI.HtmlControls.HtmlTable tabDsp;
        protected global::System.Web.UI.WebControls.Label lblUnitNo;
        protected global::System.Web.UI.WebControls.Label lblOwnerList;
        protected global::System.Web.UI.WebControls.Label lblOwnerId;
        protected global::System.Web.UI.WebControls.DataGrid DataGrid;
    }
}
