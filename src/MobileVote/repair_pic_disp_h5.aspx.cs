/*
 * Displays the picture whose path comes in the picfile query value. Clicking it goes back to the
 * address stored in the session under repair_pic_disp_h5_RetURL.
 */
#region
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;
#endregion

namespace WebVote.MobileVote
{
    /// <summary>
    /// repair_pic_disp 的摘要说明。
    /// </summary>
    public class repair_pic_disp_h5 : System.Web.UI.Page
    {
    
            protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.ImageButton imgRepair;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // A missing value becomes an empty URL rather than null.
            String sPicFile = Request.QueryString["picfile"] ?? "";
            imgRepair.ImageUrl = sPicFile;
        }

        protected void imgRepair_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            string sURL = Session["repair_pic_disp_h5_RetURL"].ToString();
            Response.Redirect(sURL);
        }
    }
}
