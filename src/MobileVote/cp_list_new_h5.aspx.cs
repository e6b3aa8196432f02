/*
 * Shows an owner's inspection page. On first load it looks up the logged-in owner, copies the
 * owner's details into session and labels, sets the check date to today and lists the records of
 * the evaluation log that matches operator, date and building code. The public fields are reset on
 * each request, so every handler reads the key back from the labels through Fill_Para. A log id of
 * "0" from Get_EvaluationLogId means no log exists. Each handler checks it before creating a log
 * or redirecting to the photo, add or edit pages.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using WebClassOne;

namespace WebVote.MobileVote
{
	/// <summary>
	/// cp_list_new_h5 的摘要说明。
	/// </summary>
	public class cp_list_new_h5 : System.Web.UI.Page
	{
        /// <summary>
        /// Configured root for inspection photos. Each doubled backslash in the setting is
        /// collapsed to one, so a value written as C:\\pics becomes C:\pics.
        /// </summary>
        public string sCpPicPath = System.Configuration.ConfigurationSettings.AppSettings["WebVote.EvaluationPicPath"].ToString().Replace(@"\\", @"\");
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

        protected System.Web.UI.HtmlControls.HtmlForm form1;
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
        protected System.Web.UI.WebControls.Button btnOK;
        protected System.Web.UI.WebControls.DataGrid DataGrid;
        protected System.Web.UI.WebControls.Label lblCurrentIndex;
        protected System.Web.UI.WebControls.Label lblPageCount;
        protected System.Web.UI.WebControls.Label lblPageSize;



        /// <summary>
        /// Records this page's URL under each child page's return key before any branch, so those
        /// pages can redirect back here whatever happens below.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            Session["cp_add_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["cp_pic_edit_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["cp_pic_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["cp_edit_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["cp_pic_result_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["cp_result_query_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();

            // Response.Redirect ends the response by default, so without a session owner nothing
            // below runs.
            if (Session["OwnerId"] == null)
            {
                Response.Redirect("vote_login_h5.aspx");
            }
            if (!IsPostBack)
            {
                sOwnerId = Session["OwnerId"].ToString();
                lblOwnerId.Text = sOwnerId;                         //存储隐藏起来了，避免放到session中被覆盖
                DataSet Ds = vote.Owner_List("tOwner", sOwnerId);
                // With no owner row the labels stay empty, and Show_Table then searches for a log
                // with an empty operator and building code.
                if (Ds.Tables[0].Rows.Count == 0)
                {
                }
                else
                {
                    sUnitNo = Ds.Tables[0].Rows[0]["tUnitNo"].ToString();
                    sCheckOper = Ds.Tables[0].Rows[0]["tName"].ToString();
                    sNickName = Ds.Tables[0].Rows[0]["tNickName"].ToString();
                    sMobile = Ds.Tables[0].Rows[0]["tMobile"].ToString();
                    sRelation = Ds.Tables[0].Rows[0]["tRelation"].ToString();

                    Session["OwnerId"] = sOwnerId;
                    Session["UnitNo"] = sUnitNo;
                    Session["CheckOper"] = sCheckOper;
                    Session["NickName"] = sNickName;
                    Session["Mobile"] = sMobile;
                    Session["Relation"] = sRelation;
                    Session["BuildingCode"] = Ds.Tables[0].Rows[0]["tBuildingCode"].ToString();
                    // This local hides the field of the same name, so the value reaches later
                    // requests only through lblBuilding and Session.
                    string sBuilding = Ds.Tables[0].Rows[0]["tBuilding"].ToString();
                    Session["Building"] = sBuilding;

                    txtName.Text = sCheckOper;
                    txtUnitNo.Text = sUnitNo;
                    lblBuilding.Text = sBuilding;
                    lblBuildingCode.Text = Ds.Tables[0].Rows[0]["tBuildingCode"].ToString();
                    lblManager.Text = Ds.Tables[0].Rows[0]["bManager"].ToString();
                    lblMobile.Text = Ds.Tables[0].Rows[0]["tMobile"].ToString();

                    // The check date is today as yyyy-MM-dd. It becomes part of the log lookup key
                    // and of the photo folder names.
                    Session["CheckDate"] = Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");
                    sCheckDate = Session["CheckDate"].ToString();
                    txtCheckDate.Text = sCheckDate;
                }
                // Must run after the labels are filled, because Show_Table reads its key from
                // those labels through Fill_Para.
                Show_Table();
            }
        }

        protected void btnOK_Click(object sender, System.EventArgs e)
        {
            Save_Para();
        }

        /// <summary>
        /// Creates a new evaluation log for the current operator, building and date, then opens the
        /// photo page. The session id, the dated photo folder and its small counterpart, and the
        /// redirect all depend on the insert reporting exactly one row and the id lookup returning
        /// something other than "0". Otherwise the page simply re-renders.
        /// </summary>
        public void Save_Para()
        {
            Fill_Para();
            Session["Building"] = sBuilding;
            Session["BuildingCode"] = sBuildingCode;
            Session["CheckDate"] = sCheckDate;
            Session["CheckOper"] = sCheckOper;

            int i = evaluation.EvaluationLog_Insert(sCheckOper, sBuilding, sBuildingCode,  sCheckDate);
            if (i == 1)
            {
                sEvaluationLogId = evaluation.Get_EvaluationLogId(sCheckOper, sCheckDate, sBuildingCode);
                if (sEvaluationLogId != "0")
                {
                    Session["EvaluationLogId"] = sEvaluationLogId;
                    //创建问题照片目录  
                    string sPath = "";
                    sPath = sCpPicPath + "/" + sCheckDate;
                    if (!Directory.Exists(sPath))
                    {
                        Directory.CreateDirectory(sPath);
                    }
                    sPath = sCpPicPath + "/small/" + sCheckDate;
                    if (!Directory.Exists(sPath))
                    {
                        Directory.CreateDirectory(sPath);
                    }
                    Response.Redirect("cp_pic_h5.aspx");
                }
            }
        }

        /// <summary>
        /// Pulls the key values back from the labels, which keep their text in view state across
        /// postbacks.
        /// </summary>
        public void Fill_Para()
        {
            sBuilding = lblBuilding.Text.ToString();
            sBuildingCode = lblBuildingCode.Text.ToString();
            sCheckDate = txtCheckDate.Text.ToString();
            sCheckOper = txtName.Text.ToString();
        }

        /// <summary>
        /// Reuses the log for this operator, date and building code if one exists; otherwise it
        /// inserts one and reads its id back. Either way it stores the id in session and moves to
        /// the add page. Unlike Save_Para, only the full-size photo folder is created here, and if
        /// the insert fails the id stored is still "0".
        /// </summary>
        protected void btnDJ_Click(object sender, System.EventArgs e)
        {
            Fill_Para();
            sEvaluationLogId = evaluation.Get_EvaluationLogId(sCheckOper,sCheckDate,sBuildingCode);
            if (sEvaluationLogId=="0")
            {
                int i = evaluation.EvaluationLog_Insert(sCheckOper, sBuilding, sBuildingCode,  sCheckDate);
                if (i == 1)
                {
                    sEvaluationLogId = evaluation.Get_EvaluationLogId(sCheckOper, sCheckDate, sBuildingCode);
                    Session["EvaluationLogId"] = sEvaluationLogId;
                    //创建问题照片目录  
                    string sPath = "";
                    sPath = sCpPicPath + "/" + sCheckDate;
                    if (!Directory.Exists(sPath))
                    {
                        Directory.CreateDirectory(sPath);
                    }
                }
            }
            Session["EvaluationLogId"] = sEvaluationLogId;
            Response.Redirect("cp_add_h5.aspx");
        }
        
        /// <summary>
        /// Looks up the log for the current key and saves its id in session even when it is "0", so
        /// later pages also see that no log exists. The grid is bound and the stats are shown only
        /// when a log exists.
        /// </summary>
        public void Show_Table()
        {
            Fill_Para();
            sEvaluationLogId = evaluation.Get_EvaluationLogId(sCheckOper, sCheckDate, sBuildingCode);
            Session["EvaluationLogId"] = sEvaluationLogId;
            if (sEvaluationLogId != "0")
            {
                DataSet Ds = evaluation.EvaluationRecord_List("EvaluationRecord", sEvaluationLogId);
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    DataGrid.DataSource = Ds.Tables[0];
                    DataGrid.DataBind();
                    ShowStats();
                }
                else
                {
                    DataGrid.DataSource = Ds.Tables[0];
                    DataGrid.DataBind();
                    ShowStats();
                }
                Ds = null;
                GC.Collect();
            }
        }

        /// <summary>
        /// Totals the deductions for the current log through EvaluationRecord_nScore_Dec and writes
        /// the page position and that total into the three labels as HTML.
        /// </summary>
        private void ShowStats()
        {
            int iScoreTotal = 0;
            if (sEvaluationLogId == "0")
            {
                iScoreTotal = 0;
            }
            else
            {
                iScoreTotal = evaluation.EvaluationRecord_nScore_Dec(sEvaluationLogId);
            }
            // CurrentPageIndex is zero based, so the first page displays as 1.
            int tmpCurrentIndex = DataGrid.CurrentPageIndex + 1;
            lblCurrentIndex.Text = "当前页：<font color=\"red\"><b>" + tmpCurrentIndex + "</b>";
            lblPageCount.Text = "总页数：<b>" + DataGrid.PageCount + "</b>";
            lblPageSize.Text = "总扣分：<b>" + iScoreTotal.ToString() + "</b>";


        }

        /// <summary>
        /// Refreshes the log id from the label key before redirecting, so the edit page gets the
        /// log for what is shown rather than an older session value.
        /// </summary>
        protected void btnPic_Click(object sender, System.EventArgs e)
        {
            Fill_Para();
            sEvaluationLogId = evaluation.Get_EvaluationLogId(sCheckOper, sCheckDate, sBuildingCode);
            Session["EvaluationLogId"] = sEvaluationLogId;
            Response.Redirect("cp_pic_edit_h5.aspx");
        }

        /// <summary>
        /// The return address comes from a session key this page never writes; it must already be
        /// set when this button is pressed.
        /// </summary>
        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            String RetURL = Session["cp_list_h5_RetURL"].ToString();
            Response.Redirect(RetURL);
        }

        protected void btnResult_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("cp_result_query_h5.aspx");
        }

        protected void btnAudit_Click(object sender, System.EventArgs e)
        {
        }



    }
}
