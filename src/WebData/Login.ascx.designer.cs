namespace WebVote.WebData
{
    public partial class UserLogin
    {
        protected global::System.Web.UI.WebControls.TextBox username;
        protected global::System.Web.UI.WebControls.Label lblBlock;
        protected global::System.Web.UI.WebControls.TextBox password;
        protected global::System.Web.UI.WebControls.HyperLink HyperLink2;
        protected global::System.Web.UI.WebControls.RadioButtonList CookieDate;
        protected global::System.Web.UI.WebControls.Button LoginHavier;
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
    }
}
