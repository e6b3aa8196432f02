/*
 * Shows one document, chosen by the id query parameter, with a building-prefixed file name and its
 * number, and offers a photo button when the document has photos. Page_Load reads the document row
 * and its photo list on every request, postbacks included. The photo button appears only when
 * photos exist and the session marks the user as manager "-1" or user power "2"; it leads to
 * doc_pic_list_h5.aspx with the same id. The other two buttons redirect to URLs held in session.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Util;
 

namespace WebVote.MobileVote
{    
    public class doc_picfile_h5 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlHead Head1;
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label lblDocNo;
        protected System.Web.UI.WebControls.Button btnReturnMain;
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.WebControls.Button btnPicDisp;
        protected System.Web.UI.WebControls.TextBox txtDocName;
        protected System.Web.UI.WebControls.Label lblDocId;
        protected System.Web.UI.WebControls.Literal ltlDownLoad; 
        protected System.Web.UI.WebControls.Literal ltlFile;
        public WebClassOne.AboutVote    vote= new WebClassOne.AboutVote(); 
        protected void Page_Load(object sender, EventArgs e)
        {
            Session["doc_pic_list_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            // Convert.ToString turns a missing id into an empty string. Row 0 is then read without
            // a count check, so an id with no document row throws.
            string iId = Convert.ToString(Request.QueryString["id"]);
            DataSet ds = vote.DocList_List_iId(iId);
            string tFilePath = ds.Tables[0].Rows[0]["tFilePath"].ToString();
            string tBuilding = ds.Tables[0].Rows[0]["tBuilding"].ToString();
            string sDocNo = ds.Tables[0].Rows[0]["iNo"].ToString();
            // The displayed name is the building, a slash, then whatever Get_DocName returns for
            // the stored path.
            tFilePath = tBuilding+"/" + vote.Get_DocName(tFilePath);
            txtDocName.Text = tFilePath;
            lblDocId.Text = iId;
            lblDocNo.Text = "  文件编号：" + sDocNo;

            DataSet tmpds = new DataSet();
            DataTable tmpDt = new DataTable();       
            //照片处理
            tmpds = vote.DocPicList_DocId("tDocPicList", iId,"");
            if (tmpds.Tables[0].Rows.Count == 0)
            {
                btnPicDisp.Visible = false;
            }
            else
            {
                // The button label carries the photo count in parentheses; for example, three
                // photos give 照片显示（3）.
                btnPicDisp.Text = "照片显示（"+tmpds.Tables[0].Rows.Count.ToString().Trim()+"）";
                // Both Manager and UserPower must exist in session, or ToString throws.
                if (Session["Manager"].ToString()=="-1" || Session["UserPower"].ToString()=="2") btnPicDisp.Visible = true; else btnPicDisp.Visible = false;
            } 
        }

        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            string returnPath = Session["vote_pdf_h5_RetURL"].ToString(); 
            Response.Redirect(returnPath);
        }

        protected void btnPicDisp_Click(object sender, System.EventArgs e)
        {
            // Passes on the document id that Page_Load placed in lblDocId.
            string returnPath = "doc_pic_list_h5.aspx?id=" + lblDocId.Text.ToString();
            Response.Redirect(returnPath); 
        }

        protected void btnReturnMain_Click(object sender, System.EventArgs e)
        {
            string returnPath = Session["vote_main_h5"].ToString();
            Response.Redirect(returnPath);
        }
    }
}
