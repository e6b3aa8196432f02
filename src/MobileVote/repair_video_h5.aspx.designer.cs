namespace WebVote.MobileVote
{
    public partial class repair_video_h5
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form2;
        protected global::System.Web.UI.WebControls.Label lblInputDate;
        protected global::System.Web.UI.WebControls.Label lblInputOper;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
        protected global::System.Web.UI.WebControls.Button btnReturn;
        protected global::System.Web.UI.WebControls.Button btnUpload;
        protected global::System.Web.UI.WebControls.Literal ltlVideo;
    }
}
