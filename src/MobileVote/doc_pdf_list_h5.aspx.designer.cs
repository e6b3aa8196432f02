namespace WebVote.MobileVote
{
    public partial class doc_pdf_list_h5
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblFileName;
        protected global::System.Web.UI.WebControls.Label lblBuilding;
        protected global::System.Web.UI.WebControls.Label lblBuildingCode;
        protected global::System.Web.UI.HtmlControls.HtmlTable tabDsp;
        protected global::System.Web.UI.WebControls.Button btnReturn;
        protected global::System.Web.UI.WebControls.Literal ltlFile;
        protected global::System.Web.UI.WebControls.DataGrid DataGrid;
    }
}
