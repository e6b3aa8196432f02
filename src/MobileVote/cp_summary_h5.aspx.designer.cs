namespace WebVote.MobileVote
{
    public partial class cp_summary_h5
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblOwnerId;
        protected global::System.Web.UI.WebControls.Label lblManager;
        protected global::System.Web.UI.WebControls.Label lblMobile;
        protected global::System.Web.UI.WebControls.Label txtUnitNo;
        protected global::System.Web.UI.WebControls.Label txtName;
        protected global::System.Web.UI.WebControls.Label lblDate;
        protected global::System.Web.UI.WebControls.Label txtCheckDate;
        protected global::System.Web.UI.WebControls.Label lblBuildingCode;
        protected global::System.Web.UI.WebControls.Label lblBuilding;
        protected global::System.Web.UI.WebControls.Button btnReturn;
        protected global::System.Web.UI.WebControls.DataGrid DataGrid;
        protected global::System.Web.UI.WebControls.Label lblCurrentIndex;
        protected global::System.Web.UI.WebControls.Label lblPageCount;
        protected global::System.Web.UI.WebControls.Label lblPageSize;
    }
}
