namespace WebVote.MobileVote
{
    public partial class vote_main_h5
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label Label1;
        protected global::System.Web.UI.WebControls.Label lblTitle;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton11;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton12;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton21;
        protected global::System.Web.UI.WebControls.ImageButton ImageButton22;
        protected global::System.Web.UI.WebControls.Label Label2;
        protected global::System.Web.UI.WebControls.HyperLink hlkTelephone;
        protected global::System.Web.UI.WebControls.HyperLink hlkYWHPhone;
        protected global::System.Web.UI.WebControls.Literal ltlLocalStorage;
    }
}
