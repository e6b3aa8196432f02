/*
 * Shows one picture whose URL arrives in the "picfile" query parameter. Clicking the picture
 * returns to the URL that doc_picdoc_h5 stored in session.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;

namespace WebVote.MobileVote
{
    public class doc_pic_disp_h5 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected System.Web.UI.WebControls.ImageButton imgDoc;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // A missing parameter gives an empty image URL rather than null.
            string sDocFile = Request.QueryString["picfile"] ?? "";

            imgDoc.ImageUrl = sDocFile;
        }

        protected void imgDoc_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // The session key must have been set earlier, or ToString on null throws.
            string sRetURL = Session["doc_pic_disp_h5_RetURL"].ToString();

            Response.Redirect(@sRetURL);
        }
    }
}
