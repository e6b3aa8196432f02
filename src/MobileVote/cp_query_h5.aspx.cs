/*
 * Shows one building's evaluation records for a given audit title, with a score. On first load
 * Page_Load takes the title from the query string and looks up the session's owner. It copies the
 * owner's unit, name, mobile, relation and building fields into session values and labels, and
 * sets today as the check date. Show_Table then queries records by the BuildingCode session value
 * and the title and binds them. ShowStats reads the fields Show_Table just set, so it must run
 * after it. Every request saves this page's URL under several return keys.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Data.OleDb;
using System.Configuration;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
namespace WebVote.MobileVote
    {
    	/// <summary>
    	/// cp_query_h5 的摘要说明。
    	/// </summary>
        public class cp_query_h5 : System.Web.UI.Page
        {
            /// <summary>
            /// Doubled backslashes in the configured path collapse to single ones, so a value
            /// written as D:\\pics\\eval becomes D:\pics\eval.
            /// </summary>
            public string sCpPicPath = System.Configuration.ConfigurationSettings.AppSettings["WebVote.EvaluationPicPath"].ToString().Replace(@"\\", @"\");

            public WebClassOne.AboutEvaluation evaluation = new WebClassOne.AboutEvaluation();
            public WebClassOne.AboutVote vote = new WebClassOne.AboutVote();
            public string sOwnerId = "0";
            public string sCreateOper = "";
            public string sCheckOper = "";
            public string sUnitNo = "";
            public string sNickName = "";
            public string sBuilding = "";
            public string sBuildingCode = "";
            public string sManager = "";
            public string sMobile = "";
            public string sRelation = "";
            public string sCheckDate = "";
            public string sEvaluationLogId = "";
            public string sAuditTitle="";
            protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected System.Web.UI.WebControls.Label lblAuditTitle;
        protected System.Web.UI.WebControls.Label lblOwnerId;

        protected System.Web.UI.WebControls.Label lblManager;
        protected System.Web.UI.WebControls.Label lblMobile;
        protected System.Web.UI.WebControls.Label txtUnitNo;
        protected System.Web.UI.WebControls.Label txtName;
        protected System.Web.UI.WebControls.Label lblDate;
        protected System.Web.UI.WebControls.Label txtCheckDate;
        protected System.Web.UI.WebControls.Label lblBuildingCode;
        protected System.Web.UI.WebControls.Label lblBuilding;
  
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.WebControls.DataGrid DataGrid;
        protected System.Web.UI.WebControls.Label lblCurrentIndex;
        protected System.Web.UI.WebControls.Label lblPageCount;
        protected System.Web.UI.WebControls.Label lblPageSize;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            Session["cp_add_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            // These keys hold the full AbsoluteUri, query string included, so a page that
            // redirects to one of them lands back here with the same title.
            Session["cp_pic_edit_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["cp_pic_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["cp_edit_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["cp_pic_result_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["cp_result_query_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["cp_result_add_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            if (!IsPostBack)
            {
                sOwnerId = Session["OwnerId"].ToString();
                sAuditTitle=Convert.ToString(Request.QueryString["title"]);
                // The label holds the encoded form, and Show_Table decodes it back: a title A&B
                // sits in the label as A&amp;B and is queried as A&B.
                this.lblAuditTitle.Text = HttpUtility.HtmlEncode(sAuditTitle);
                this.lblOwnerId.Text = sOwnerId;
                DataSet ds = vote.Owner_List("tOwner", sOwnerId);
                // With no owner row nothing is copied and the labels stay empty, yet Show_Table
                // still runs and then relies on BuildingCode already being in session.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    
                }
                else
                {

                    sUnitNo = ds.Tables[0].Rows[0]["tUnitNo"].ToString();
                    sCheckOper = ds.Tables[0].Rows[0]["tName"].ToString();
                    sNickName = ds.Tables[0].Rows[0]["tNickName"].ToString();
                    sMobile = ds.Tables[0].Rows[0]["tMobile"].ToString();
                    sRelation = ds.Tables[0].Rows[0]["tRelation"].ToString();
                    Session["OwnerId"] = sOwnerId;
                    Session["UnitNo"] = sUnitNo;
                    Session["CheckOper"] = sCheckOper;
                    Session["NickName"] = sNickName;
                    Session["Mobile"] = sMobile;
                    Session["Relation"] = sRelation;
                    Session["BuildingCode"] = ds.Tables[0].Rows[0]["tBuildingCode"].ToString();
                    // This local shadows the sBuilding field, which keeps its empty value.
                    string sBuilding = ds.Tables[0].Rows[0]["tBuilding"].ToString();
                    Session["Building"] = sBuilding;
                    this.txtName.Text = sCheckOper;
                    this.txtUnitNo.Text = sUnitNo;
                    this.lblBuilding.Text = sBuilding;
                    this.lblBuildingCode.Text = ds.Tables[0].Rows[0]["tBuildingCode"].ToString();
                    this.lblManager.Text = ds.Tables[0].Rows[0]["bManager"].ToString();
                    this.lblMobile.Text = ds.Tables[0].Rows[0]["tMobile"].ToString();
                    // The check date is today's date as yyyy-MM-dd, kept in session for the pages
                    // opened from here.
                    Session["CheckDate"] = Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");
                    sCheckDate = Session["CheckDate"].ToString();
                    this.txtCheckDate.Text = sCheckDate;
                }
                Show_Table();
            }
        }

        public void Show_Table()
        {
            sBuildingCode = Session["BuildingCode"].ToString();
            sAuditTitle = HttpUtility.HtmlDecode(lblAuditTitle.Text.ToString());
            DataSet ds = evaluation.EvaluationRecord_List_AuditTitle("EvaluationRecord",sBuildingCode,sAuditTitle);
            // Both branches bind and refresh the stats, so an empty result still clears the grid
            // and updates the labels.
            if (ds.Tables[0].Rows.Count == 0)
            {
                DataGrid.DataSource = ds.Tables[0];
                DataGrid.DataBind();
                ShowStats();
            }
            else
            {
                DataGrid.DataSource = ds.Tables[0];
                DataGrid.DataBind();
                ShowStats();
            }
            ds = null;
            GC.Collect();  
        }

        private void ShowStats()
        {
            // The score starts at 100 and loses the deduction total for this building and title.
            // Deductions of 15 give 85, and a total above 100 gives a negative score.
            int nScore = 100 - evaluation.EvaluationRecord_nScore_Dec_AuditTitle(sBuildingCode,sAuditTitle);
            // CurrentPageIndex is zero-based, so the first page shows as 1.
            int nCurrentIndex = this.DataGrid.CurrentPageIndex + 1;
            this.lblCurrentIndex.Text = "当前页：<font color=\"red\"><b>" + nCurrentIndex + "</b>";
            this.lblPageCount.Text = "总页数：<b>" + this.DataGrid.PageCount + "</b>";
            // lblPageSize carries the score, not a page size.
            this.lblPageSize.Text = "得分：<b>" + nScore.ToString() + "</b>";
        }
        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            // Goes back to the URL saved under this page's own key; if that key is missing,
            // ToString throws.
            string RetURL = Session["cp_query_h5_RetURL"].ToString();
            Response.Redirect(RetURL);
        }       
    }
}
