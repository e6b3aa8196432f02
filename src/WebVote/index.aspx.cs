/*
 * Landing page: it saves its own URL as the login return address, puts a fixed comma-separated
 * district list in session, and redirects to login when jusername is not set.
 */
namespace WebVote.WebVote
{
    using System;
    using System.Web.UI.WebControls;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using WebVote;
    public class index : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected global::WebVote.WebData.indexhead indexhead1;
        protected global::WebVote.WebData.userboardMenu userboardMenu2;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            Session["login_RetURL"] = Request.Url.AbsoluteUri.ToString();
            // Assigned on every request, before the login check.
            Session["tUserDistrict"] = "宝山,长宁,崇明,奉贤,虹口,黄浦,嘉定,金山,静安,闵行,南汇,浦东,普陀,青浦,松江,徐汇,杨浦";
            if (Session["jusername"] == null)
            {
                Response.Redirect("login.aspx");
            }
        }
    }

}
