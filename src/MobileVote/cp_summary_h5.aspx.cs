/*
 * Shows an evaluation summary grid for the signed-in owner's building. On first load, Page_Load
 * looks the owner up by the session's OwnerId and copies the owner's details into session keys and
 * labels. Show_Table then binds the summary rows for the session's BuildingCode, and ShowStats
 * prints the page position. The page's own URL is stored under several return keys so the pages
 * opened from here can redirect back. btnReturn goes to whatever URL another page left under
 * cp_summary_h5_RetURL.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Win32;
using System.Net.Mail;
using WebClassOne;

namespace WebVote.MobileVote
{
    /// <summary>
    /// cp_summary_h5 的摘要说明。
    /// </summary>
    public partial class cp_summary_h5 : System.Web.UI.Page
    {
        /// <summary>
        /// Read when each page instance is constructed. Doubled backslashes in the configured path
        /// become single ones, and a missing key makes ToString throw, so the page cannot be
        /// created.
        /// </summary>
        public string sCpPicPath = System.Configuration.ConfigurationSettings.AppSettings["WebVote.EvaluationPicPath"].ToString().Replace("\\\\", "\\");

        public AboutEvaluation evaluation = new AboutEvaluation();
        public AboutVote vote = new AboutVote();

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


        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Every request, postbacks included, overwrites these six keys with this page's
            // absolute URL, query string included.
            Session["cp_add_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["cp_pic_edit_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["cp_pic_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["cp_edit_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["cp_pic_result_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["cp_query_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();

            if (!IsPostBack)
            {
                // Throws if the session holds no OwnerId, since ToString is called on null.
                sOwnerId = Session["OwnerId"].ToString();
                lblOwnerId.Text = sOwnerId;
                DataSet myDS = vote.Owner_List("tOwner", sOwnerId);
                // With no matching owner nothing is filled in, but Show_Table still runs on
                // whatever BuildingCode the session already holds.
                if (myDS.Tables[0].Rows.Count == 0)
                {
                }
                else
                {
                    sUnitNo = myDS.Tables[0].Rows[0]["tUnitNo"].ToString();
                    sCheckOper = myDS.Tables[0].Rows[0]["tName"].ToString();
                    sNickName = myDS.Tables[0].Rows[0]["tNickName"].ToString(); ;
                    sMobile = myDS.Tables[0].Rows[0]["tMobile"].ToString();
                    sRelation = myDS.Tables[0].Rows[0]["tRelation"].ToString();

                    Session["OwnerId"] = sOwnerId;
                    Session["UnitNo"] = sUnitNo;
                    Session["CheckOper"] = sCheckOper;
                    Session["NickName"] = sNickName;
                    Session["Mobile"] = sMobile;
                    Session["Relation"] = sRelation;
                    Session["BuildingCode"] = myDS.Tables[0].Rows[0]["tBuildingCode"].ToString();
                    // This local hides the sBuilding field, so the field keeps its empty value.
                    String sBuilding = myDS.Tables[0].Rows[0]["tBuilding"].ToString();
                    Session["Building"] = sBuilding;

                    txtName.Text = sCheckOper;
                    txtUnitNo.Text = sUnitNo;

                    lblBuilding.Text = sBuilding;
                    lblBuildingCode.Text = myDS.Tables[0].Rows[0]["tBuildingCode"].ToString();
                    lblManager.Text = myDS.Tables[0].Rows[0]["bManager"].ToString();
                    lblMobile.Text = myDS.Tables[0].Rows[0]["tMobile"].ToString();

                    // Stamps the server's current date as yyyy-MM-dd; the label shows the session
                    // copy of that string.
                    Session["CheckDate"] = Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd");
                    sCheckDate = Session["CheckDate"].ToString();
                    txtCheckDate.Text = sCheckDate;

                }
                Show_Table();
            }
        }

        public void Show_Table()
        {
            // Convert.ToString turns a missing session value into an empty string instead of
            // throwing.
            sBuildingCode = Convert.ToString(Session["BuildingCode"]);

            DataSet myDS = evaluation.EvaluationRecord_Sum_AuditTitle("EvaluationRecord", sBuildingCode);

            // Both branches bind and show stats alike, so an empty result still binds an empty
            // grid.
            if (myDS.Tables[0].Rows.Count == 0)
            {
                this.DataGrid.DataSource = myDS.Tables[0];
                DataGrid.DataBind();

                ShowStats();
            }
            else
            {
                this.DataGrid.DataSource = myDS.Tables[0];
                DataGrid.DataBind();

                ShowStats();
            }
            myDS = null;
            GC.Collect();        //垃圾回收,将显式的释放ds数据集的引用;
        }

        //以下程序为分页程序
        private void ShowStats()
        {
            // CurrentPageIndex is zero-based, so the first page shows as 1.
            int CurrentIndex = this.DataGrid.CurrentPageIndex + 1;
            lblCurrentIndex.Text = "当前页：" + "<font color=\"red\"><b>" + CurrentIndex + "</b>";
            lblPageCount.Text = "总页数：" + "<b>" + this.DataGrid.PageCount + "</b>";
        }

        protected void btnReturn_Click(object sender, System.EventArgs e)
        {

            // Throws if no page has stored cp_summary_h5_RetURL in this session.
            String RetUrl = Session["cp_summary_h5_RetURL"].ToString();
            Response.Redirect(RetUrl);
        }
    }
}
