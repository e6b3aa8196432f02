/*
 * Shows every picture attached to one document as a column of linked images. Page_Load stores its
 * own URL as the return address for the picture display page. On first load it takes the document
 * id from the query string and saves it and the file name in session and labels. FillControl then
 * turns the DocPicList_DocId rows into an HTML table written into a Literal.
 */
namespace WebVote.MobileVote
{
    using System;
    using System.Configuration;
    using System.Data;
    using System.Web.UI.WebControls;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using WebVote;
    /// <summary>
    /// doc_pic_list_h5 的摘要说明。
    /// </summary>
    public class doc_pic_list_h5 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label lblDocId;
        protected System.Web.UI.WebControls.Label lblFileName;
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.WebControls.Literal ltlPic;

        public string sDocPicPath = ConfigurationSettings.AppSettings["WebVote.docPicPath"].ToString().Replace("\\\\", "\\");
        public WebClassOne.AboutVote vote = new WebClassOne.AboutVote();
        public string sDocId = "0";
        public string sFileName = "";
        public string sBuilding = "";
        public string sBuildingCode = "";

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Set on every request, postbacks included, so the display page can always come back
            // here.
            Session["doc_pic_disp_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            if (!IsPostBack)
            {
                // A missing id makes ToString throw on null.
                sDocId = Request.QueryString["id"].ToString();
                Session["DocId"] = sDocId;
                lblDocId.Text = sDocId;
                sFileName = vote.Get_DocList_FileName(sDocId);
                Session["FileName"] = sFileName;
                lblFileName.Text = sFileName;
                FillControl();
            }
        }
        protected void FillControl()
        {
            string s;
            // Reads the id from the label, which keeps its text across postbacks.
            sDocId = lblDocId.Text.ToString();
            DataSet dsDocPic =new DataSet();
            DataTable dtDocPic = new DataTable();
            dsDocPic = vote.DocPicList_DocId("tDocPicList", sDocId, "");
            dtDocPic = dsDocPic.Tables[0];
            string str = "<table id=\"lstPic\" cellSpacing=\"0\"  cellPadding=\"2\" width=\"100%\" align=\"center\" border=\"1\">";
            if (dtDocPic.Rows.Count != 0)
            {
                for (int j = 0; j < dtDocPic.Rows.Count; j++)
                {
                    s = dtDocPic.Rows[j]["tPicPath"].ToString();
                    // A leading "../" is swapped for the fixed site prefix, then backslashes
                    // become forward slashes, so "../pics\a.jpg" becomes the prefix plus
                    // "pics/a.jpg". The result is HTML-encoded before it goes into attribute
                    // values.
                    s = s.Replace("../", "http://docs.example/doc/");
                    s = System.Web.HttpUtility.HtmlEncode(s.Replace("\\", "/"));
                    str += "<tr align='center'>";
                    str += "<td  align='center' >";
                    str = str + "<a target=\"_blank\" ";
                    str = str + "href=\"doc_pic_disp_h5.aspx?picfile=" + s + "\">";
                    // Each image is shown at a fixed 300×400 px and links to the display page in a
                    // new tab.
                    str = str + "  " + string.Format("<img src='" + s + "' Height='400px' Width='300px' >", j.ToString().PadLeft(4, '0'));
                    str += "</a>";
                    str += "</td>";
                    str += "</tr>";
                }
            }
            // With no rows the table is emitted empty.
            str += "</table>";
            ltlPic.Text = str;
            dsDocPic = null;
            GC.Collect();
        }
        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            // The return address comes from doc_pic_list_h5_RetURL, which another page must have
            // set.
            string backurl = Session["doc_pic_list_h5_RetURL"].ToString();
            Response.Redirect(backurl);
        }
    
    }
}
