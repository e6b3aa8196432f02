/*
 * Hosts the WebVote.WebData.logine user control as logine1; the page's own Page_Load has no code.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace WebVote.WebVote
{
    public class logine : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Label Label1;
        protected global::WebVote.WebData.logine logine1;


        protected void Page_Load(object sender, System.EventArgs e)
		{
		}
	}
}
