/*
 * Lists documents for a category given by the class query parameter. The list is filtered by the
 * building in lblBuilding, the file name and number boxes, the session owner's manager status and
 * that owner's property value. Page_Load stores this page's URL as the return target for the vote,
 * PDF and Word pages. On first load it shows the query table for class 0102 and lists immediately
 * for any other class. Show_Table always rebuilds its filters through Fill_QueryCond, and Viewer
 * picks a display page from each document path's extension.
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
	public class vote_bulletin_h5 : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.WebControls.Label lblBuildingCode;
		protected System.Web.UI.HtmlControls.HtmlTable tabDsp;
		protected System.Web.UI.WebControls.Button btnReturnMain;
		protected System.Web.UI.WebControls.Button btnReturn;
		protected System.Web.UI.HtmlControls.HtmlTable tabQuery;
		protected System.Web.UI.HtmlControls.HtmlTable Table2;
		protected System.Web.UI.WebControls.Label lblFileName;
		protected System.Web.UI.WebControls.TextBox txtFileName;
		protected System.Web.UI.WebControls.Label lblNo;
		protected System.Web.UI.WebControls.TextBox txtNo;
		protected System.Web.UI.WebControls.Button btnQuery;
        protected System.Web.UI.WebControls.Literal ltlFile;
		protected System.Web.UI.WebControls.DataGrid DataGrid;
        public string sClassCode;
        public string sClass;
        public string sFileName;
        public string sNo;
        public string sBuilding;
        public string sManager;
        public string sProperty;
        public WebClassOne.AboutVote vote = new WebClassOne.AboutVote();
        public string sOwnerId="0"; 

		protected void Page_Load(object sender, System.EventArgs e)
		{
            Session["vote_vote_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["vote_pdf_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();  
            Session["vote_word_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();  
            // Pressing Enter in a field submits through btnQuery, which reruns the list.
            Form.DefaultButton = btnQuery.UniqueID;
			if(!IsPostBack)
			{
                tabDsp.Visible = true;
                string sTest="";

                // lblBuilding becomes the building filter, because Fill_QueryCond reads the label
                // and not the session.
                lblBuilding.Text = Session["Building"].ToString();

                //PDF预览
                sTest = "<a target='_blank' href='pdf.html'>";
                sTest += "在线预览PDF文件测试";
                sTest += "</a>";
                ltlFile.Text = sTest;
                sClassCode = Convert.ToString(Request.QueryString["class"]);
                // For class 0102 the grid stays unbound until the user queries; every other class
                // lists right away.
                if (sClassCode == "0102")
                {
                    tabQuery.Visible = true;
                }
                else Show_Table();
            }
        }

        public void Show_Table()
        {
            Fill_QueryCond();
            // Session["OwnerId"] must exist, or ToString throws.
            sOwnerId = Session["OwnerId"].ToString();

            // A manager owner gets an empty manager filter; any other owner gets "0".
            if (vote.Get_Owner_Manager(sOwnerId))
                sManager = "";
            else sManager = "0";

            sProperty = vote.Get_Owner_Property(sOwnerId);

            // The four arguments after the manager filter are always passed empty.
            DataSet ds = vote.DocList_List("DocList", sClass, sBuilding, sFileName, sManager, "", "", "", "",sProperty,sNo);
            DataGrid.DataSource = ds.Tables[0];
            DataGrid.DataBind();   
            DataGrid.Visible = true;
        }

        public void Fill_QueryCond()
        {
            //取类型
            sClassCode = Convert.ToString(Request.QueryString["class"]);
            sBuilding = lblBuilding.Text.ToString();
            // Codes 0101 and 0102 are passed through as the class value. Any other code, including
            // the empty string a missing parameter becomes, is translated by Get_Class_Name.
            if (sClassCode == "0101")
                sClass = sClassCode;
            else if (sClassCode == "0102")
                sClass = sClassCode;
            else
            {
                sClass = vote.Get_Class_Name(sClassCode);
            }
            sFileName = txtFileName.Text.ToString();
            sNo = txtNo.Text.ToString();
        }

        //按文件类型取查看页面
        protected string Viewer(object path)
        {
            // Matching ignores case. For example, Report.PDF goes to vote_pdf_h5.aspx, while a
            // .txt path or one with no extension falls through to doc_picfile_h5.aspx; a null path
            // throws.
            string s = path.ToString().ToLower();
            if (s.EndsWith(".pdf")) return "vote_pdf_h5.aspx";
            if (s.EndsWith(".doc") || s.EndsWith(".docx")) return "vote_word_h5.aspx";
            if (s.EndsWith(".jpg") || s.EndsWith(".jpeg") || s.EndsWith(".png") || s.EndsWith(".gif")) return "doc_picdoc_h5.aspx";
            return "doc_picfile_h5.aspx";
        }

        protected void btnReturn_Click(object sender, System.EventArgs e)
		{
			// This page never sets this key, so it must already exist in session or ToString
			// throws.
			string returnPath=Session["vote_bulletin_h5_retURL"].ToString(); 
			Response.Redirect(returnPath);
		}

		protected void btnQuery_Click(object sender, System.EventArgs e)
		{
            Show_Table();
		}

        protected void btnTest_Click(object sender, System.EventArgs e)
        {
            string returnPath = "pdf.html";
            Response.Redirect(returnPath);
        }

        protected void btnReturnMain_Click(object sender, System.EventArgs e)
        {
            string returnPath = Session["vote_main_h5"].ToString();
            Response.Redirect(returnPath);
        }
    }
}
