/*
 * Displays one document picked by the "id" query parameter. It reads the document row, shows the
 * document number and a path relative to the building, and renders a large clickable preview that
 * opens doc_pic_disp_h5 in a new window. It also shows picture and PDF buttons labelled with their
 * attachment counts. Page_Load runs on every request, postbacks included, so the data is reloaded
 * before any button handler runs; the handlers then redirect using the id kept in lblDocId or
 * return URLs read from session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;


namespace WebVote.MobileVote
{
    public class doc_picdoc_h5 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label lblDocNo;

        protected System.Web.UI.WebControls.Button btnReturnMain;
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.WebControls.Button btnPdfDisp;
        protected System.Web.UI.WebControls.Button btnPicDisp;

        protected System.Web.UI.WebControls.TextBox txtDocName;
        protected System.Web.UI.WebControls.Label lblDocId;
        protected System.Web.UI.WebControls.Literal ltlPicFile;

        public AboutVote vote = new AboutVote();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Registers this page's full URL as the return target for the four picture and PDF
            // list and display pages it can lead to.
            Session["doc_pic_list_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["doc_pdf_list_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["doc_pdf_disp_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["doc_pic_disp_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();

            string sDocId = Convert.ToString(Request.QueryString["id"]); //主表Id

            // Rows[0] is read without a count check, so an id with no matching row throws here.
            DataSet dsDoc = vote.DocList_List_iId(sDocId);
            string sFilePath = dsDoc.Tables[0].Rows[0]["tFilePath"].ToString();
            string sBuilding = dsDoc.Tables[0].Rows[0]["tBuilding"].ToString();
            string sDocNo = dsDoc.Tables[0].Rows[0]["iNo"].ToString();  //文件编号
            string sDocName = vote.Get_DocName(sFilePath);
            // Example: building "B1" and document name "plan.jpg" give "B1/plan.jpg", which is
            // shown in txtDocName and used for the preview URL.
            sFilePath = sBuilding + "/" + sDocName;
            txtDocName.Text = sFilePath;
            Session["FileName"] = sDocName;
            lblDocId.Text = sDocId;
            lblDocNo.Text = "  文件编号：" + sDocNo;

            // HtmlEncode escapes characters such as quotes and ampersands, so the path can sit
            // inside the quoted href and src attributes built below.
            string sPicFile = HttpUtility.HtmlEncode(@"http://files.example/doc/" + sFilePath);
            string sTmp0 = "<a target=\"_blank\" ";
            sTmp0 = sTmp0 + "href=\"doc_pic_disp_h5.aspx?picfile=" + sPicFile + "\">";
            // The format string has no placeholder, so the argument 1 is not used.
            sTmp0 = sTmp0 + "  " + string.Format("<img src='" + sPicFile + "' Height='400px' Width='100%' >",1);
            sTmp0 = sTmp0 + "</a>";
            ltlPicFile.Text = sTmp0;

            DataSet dsDocPic = new DataSet();
            DataTable dt3 = new DataTable();
            dsDocPic = vote.DocPicList_DocId("tDocPicList", @sDocId, "");

            if (dsDocPic.Tables[0].Rows.Count == 0)
            {
                btnPicDisp.Visible = false;
            }
            else
            {
                // Example: three picture rows give the label 照片显示（3）.
                btnPicDisp.Text = "照片显示（" + dsDocPic.Tables[0].Rows.Count.ToString().Trim() + "）";
                bool bShow = false;
                btnPicDisp.Visible = true;
            }
            DataSet dsPdf = new DataSet();
            DataTable dt4 = new DataTable();

            dsPdf = vote.DocPdfList_List("tDocPdfList",@sDocId);
            if (dsPdf.Tables[0].Rows.Count == 0)
            {
                btnPdfDisp.Visible = false;
            }
            else
            {
                btnPdfDisp.Text = "Pdf附件显示（" + dsPdf.Tables[0].Rows.Count.ToString().Trim() + "）";
                // Evaluation stops at the first true test, so UserPower and Property are read only
                // when the earlier checks fail. Any of the three keys that is read must be
                // present, or ToString throws.
                if ((Session["Manager"].ToString() == "-1" || Session["UserPower"].ToString() == "2"
                    || Session["Property"].ToString() == "物业")) btnPdfDisp.Visible = true;
                else btnPdfDisp.Visible = false;
            }
        }
        /// <summary>
        /// Goes back to the page stored under vote_pdf_h5_RetURL, a key this page does not set.
        /// </summary>
        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            string sRetURL = Session["vote_pdf_h5_RetURL"].ToString();

            Response.Redirect(@sRetURL);
        }

        protected void btnPicDisp_Click(object sender, System.EventArgs e)
        {
            // lblDocId keeps its text across the postback, so the id here is the one loaded for
            // this document.
            String sURL = "doc_pic_list_h5.aspx?id=" + lblDocId.Text.ToString();
            Response.Redirect(@sURL);
        }

        protected void btnReturnMain_Click(object sender, System.EventArgs e)
        {
            string sRetURL = Session["vote_main_h5"].ToString();
            Response.Redirect(@sRetURL);
        }

        protected void btnPdfDisp_Click(object sender, System.EventArgs e)
        {
            String sURL = "doc_pdf_list_h5.aspx?id=" + lblDocId.Text.ToString();
            Response.Redirect(@sURL);
        }
    }
}
