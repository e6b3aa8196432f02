namespace WebVote.MobileVote
{
    public partial class repair_pic_h5
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm Form2;
        protected global::System.Web.UI.WebControls.Label lblInputDate;
        protected global::System.Web.UI.WebControls.Label lblInputOper;
    }
}
