namespace WebVote.MobileVote
{
    public partial class vote_video_h5
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.FileUpload FileUpload1;
        protected global::System.Web.UI.WebControls.Button UploadButton;
        protected global::System.Web.UI.WebControls.Label UploadStatusLabel;
        protected global::System.Web.UI.WebControls.Literal ltlFile;
    }
}
