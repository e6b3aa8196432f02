/*
 * Shows a title and a single button that returns to the URL stored in session under
 * vote_building_h5_RetURL; loading the page does nothing else.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace WebVote.MobileVote
{
	public class vote_building_h5 : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Button btnReturn;
		protected void Page_Load(object sender, System.EventArgs e)
		{
		}

		protected void btnReturn_Click(object sender, System.EventArgs e)
		{
			// ToString throws if that key was never set.
			String sRetURL = Session["vote_building_h5_RetURL"].ToString();
			Response.Redirect(@sRetURL);
		}
	}
}
