/*
 * Lists the questionnaires for the session's building and owner, filtered by the file-name text
 * box. Both the first load and each query click go through Show_Table, which reads the filters and
 * rebinds the grid. The page stores its URL under one session key for the pages it opens, but
 * returns through a different key.
 */
namespace WebVote.MobileVote
{
    using System;
    using System.Data;
    using System.Web.UI.WebControls;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using WebVote;
    /// <summary>
    /// questionnaire_h5 的摘要说明。
    /// </summary>
    public class questionnaire_h5 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.Label lblBuilding;
        protected System.Web.UI.WebControls.Label lblBuildingCode;
        protected System.Web.UI.HtmlControls.HtmlTable tabDsp;
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.HtmlControls.HtmlTable tabQuery;
        protected System.Web.UI.WebControls.Label lblFileName;
        protected System.Web.UI.WebControls.TextBox txtFileName;
        protected System.Web.UI.WebControls.Button btnQuery;
        protected System.Web.UI.WebControls.Literal ltlFile;
        protected System.Web.UI.WebControls.DataGrid DataGrid;
        public string sClassCode, sClass, sFileName, sBuilding, sManager,sOwnerId="0";
        public WebClassOne.AboutVote vote = new WebClassOne.AboutVote(); 
        
        protected void Page_Load(object sender, System.EventArgs e)
        {
            Session["question_vote_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            // Pressing Enter in the form triggers the query button.
            Form.DefaultButton = btnQuery.UniqueID;
            if (!IsPostBack)
            {
                tabDsp.Visible = true;
                tabQuery.Visible = true;
                Show_Table();
            }
        }
        public void Show_Table()
        {
            Fill_QueryCond();
            // The two empty strings pass blank values for the other filters.
            DataSet ds = vote.Questionnaire_List("Questionnaire", sBuilding, sFileName, "", "", sOwnerId);
            DataGrid.DataSource = ds.Tables[0];
            DataGrid.DataBind();
            DataGrid.Visible = true;
        }
        public void Fill_QueryCond()
        {
            // Building and OwnerId must be in session; ToString on a missing key throws.
            sBuilding = Session["Building"].ToString();
            sOwnerId= Session["OwnerId"].ToString();
            // Read on every call, so a query uses whatever is in the box at the time.
            sFileName = txtFileName.Text.ToString();
        }
        
        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            string backurl = Session["questionnaire_h5_RetURL"].ToString();
            Response.Redirect(backurl);
        }

        protected void btnQuery_Click(object sender, System.EventArgs e)
        {
            Show_Table();
        }
    
    }
}
