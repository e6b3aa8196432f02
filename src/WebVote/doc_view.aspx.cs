/*
 * Shows a document named by the id query value. Its stored file path is turned into a public
 * address and embedded in an iframe, and its pictures are listed as img tags. The picture list is
 * rendered only for sessions whose nUserPower is not "0" or whose bManager is "-1", values set by
 * the login control.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;

namespace WebVote.WebVote
{
	public partial class doc_view : System.Web.UI.Page
	{
		public AboutVote vote = new AboutVote();

		

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// The id is passed as text to both lookups.
			string sDocId=System.Convert.ToString(Request.QueryString["id"]);
            Viewdoc(sDocId);
		}

        private void Viewdoc(string sDocId)
        {
             string sHtmlbody="";
             DataSet tvote = vote.DocList_List_iId(sDocId);
             // Only the first row is used; a missing row throws.
             string tFilePath = tvote.Tables[0].Rows[0]["tFilePath"].ToString();
             // The configured local document-folder prefix is swapped for the public document base
             // address.
             tFilePath = tFilePath.Replace(System.Configuration.ConfigurationSettings.AppSettings["WebVote.docPath"], "http://webvote.example/doc/");
            // The iframe is fixed at full width and 600 pixels high.
            sHtmlbody += "<iframe src='" + tFilePath + "' width=\"100%\" height=\"600px\">";
            sHtmlbody += "   <p>Your browser doesn't support iframes.</p>";
            sHtmlbody += "</iframe>";
	

            ltlDoc.Text = sHtmlbody;
 

            //展开图片
            DataSet tDspPic = vote.DocPicList_DocId("DocPicList", sDocId, "");
            DataTable tablePic = tDspPic.Tables["DocPicList"];
            string ndsp = "";
            string url = "";
            for (int i = 0; i < tablePic.Rows.Count; i++)
            {
                url = tablePic.Rows[i]["tPicPath"].ToString();
                // A "../" prefix becomes the public base, so "../pic/a.jpg" becomes the base
                // followed by "pic/a.jpg"; the result is HTML-encoded for the attribute.
                url = HttpUtility.HtmlEncode(url.Replace("../", "http://webvote.example/doc/"));
                // Each image id joins "imgPic" with the row's iId, so iId 7 gives "imgPic7".
                ndsp += "<img id=\"imgPic" + tablePic.Rows[i]["iId"] + "\" src='" + url + "' Height='200' Width='150' >";
                ndsp += "</br></br>";
            }

            // Without nUserPower in session ltlPic stays empty, so such viewers see only the
            // document.
            if (Session["nUserPower"] != null && (Session["nUserPower"].ToString() != "0" || Session["bManager"].ToString() == "-1"))
            {
                ltlPic.Text = ndsp;
            }
            
        }

        private void ViewPdf(string filePath)
        {
            Response.ClearContent();
            Response.ClearHeaders();

            string fileType = filePath.Substring(filePath.Length - 3).ToLower();
            switch (fileType)
            {
                case "pdf":
                    Response.ContentType = "application/PDF"; break;
                case "doc":
                    Response.ContentType = "application/msword"; break;
                case "xls":
                    Response.ContentType = "application/vnd.ms-excel"; break;
                default:
                    Session["ErrorInfo"] = "不支持的文件格式:" + fileType;
                    Response.Redirect("ErrorPage.aspx"); break;
            }

            Response.WriteFile(filePath);
            Response.Flush();
            Response.Close();

        }	
	}
}
