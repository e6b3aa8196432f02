namespace WebVote.MobileVote
{
    public partial class vote_pdf_h5
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblDocNo;
        protected global::System.Web.UI.WebControls.Button btnReturnMain;
        protected global::System.Web.UI.WebControls.Button btnReturn;
        protected global::System.Web.UI.WebControls.Button btnDownload;
        protected global::System.Web.UI.WebControls.Button btnWordDownload;
        protected global::System.Web.UI.WebControls.Button btnPdfDisp;
        protected global::System.Web.UI.WebControls.Button btnPicDisp;
        protected global::System.Web.UI.WebControls.TextBox txtDocName;
        protected global::System.Web.UI.WebControls.TextBox txtDocNameS;
        protected global::System.Web.UI.WebControls.Label lblDocId;
        protected global::System.Web.UI.WebControls.Literal ltlDownLoad;
        protected global::System.Web.UI.WebControls.Literal ltlFile;
    }
}
