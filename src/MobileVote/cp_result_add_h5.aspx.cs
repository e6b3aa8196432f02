/*
 * Mobile page where a user records the rectification result for one evaluation record. FillResult
 * takes building, building code and unit from session and resolves the record id from the query
 * string, or from session on later requests. It shows the issue and inspection details, prefills
 * the result text, and binds two grids: inspection photos whose ids are listed in the record, and
 * result photos linked to the record. Once nResultState1 is non-zero the result is read-only.
 * Deleting a photo or submitting rebuilds the photo id list and count from the database and writes
 * them with the text, the time and the operator.
 */
namespace WebVote.MobileVote
{
    using System;
    using System.Configuration;
    using System.Data;
    using System.IO;
    using System.Web.UI.WebControls;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using WebVote;

    /// <summary>
    ///		cp_result_add_h5 的摘要说明。
    /// </summary>
    public class cp_result_add_h5 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form2;
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.WebControls.Label lblEvalution;
        protected System.Web.UI.WebControls.Label lblUnitNo;
        protected System.Web.UI.WebControls.Label lblCheckOper;
        protected System.Web.UI.WebControls.Label lblCheckDateT;
        protected System.Web.UI.WebControls.Label lblCheckDate;
        protected System.Web.UI.WebControls.Label lblBuilding;
        protected System.Web.UI.WebControls.Label lblBuildingCode;
        protected System.Web.UI.WebControls.Label lblOptionName;
        protected System.Web.UI.WebControls.DataGrid DataGrid1;
        protected System.Web.UI.WebControls.Label lblResultOper;
        protected System.Web.UI.WebControls.Label lblResultDate;
        protected System.Web.UI.WebControls.Label lblResult;
        protected System.Web.UI.WebControls.TextBox txtResult;
        protected System.Web.UI.WebControls.DataGrid DataGrid;
        protected System.Web.UI.WebControls.Button btnAddPic;
        protected System.Web.UI.WebControls.Button btnAddResult;
        protected System.Web.UI.WebControls.Button btnReturn2;

        #region
        /// <summary>
        /// AddResult receives the return value of the last record update; btnAddResult treats 1 as
        /// success.
        /// </summary>
        public int AddResult;
        public int result;
        public string sNeedPic, sItemCode, sItemName, sStandardCode, sStandardName, sOptionCode, sOptionName, sCheckOper, sCheckDate, sBuilding, sBuildingCode, sUnitNo, sEvaluationLogId,sEvaluationRecordId, sScore;
        /// <summary>
        /// The configured root path has doubled backslashes collapsed, so a value written as
        /// C:\\pics becomes C:\pics.
        /// </summary>
        public string sCpPicPath = ConfigurationSettings.AppSettings["WebVote.EvaluationPicPath"].ToString().Replace("\\\\","\\");
        public WebClassOne.AboutEvaluation evaluation =
            new WebClassOne.AboutEvaluation();

        #endregion

        protected void Page_Load(object sender, System.EventArgs e)
        {
           
            // 在此处放置用户代码以初始化页面
            MaintainScrollPositionOnPostBack = true;

            if (!IsPostBack)
            { 
                FillResult();
            }
        }


        #region
        //用户登陆后赋值
        protected void FillResult()
        {
           
            // These session keys must already be set; ToString on a missing key throws.
            sBuilding = Session["Building"].ToString();
            sBuildingCode = Session["BuildingCode"].ToString();
            sUnitNo = Session["UnitNo"].ToString();
            lblBuilding.Text = sBuilding;
            lblBuildingCode.Text = sBuildingCode;
            lblUnitNo.Text = sUnitNo;

            #region
            // Convert.ToString on a null string returns null, so a missing query id falls back to
            // the id stored in session.
            sEvaluationRecordId = Convert.ToString (Request.QueryString["id"]);
            if (sEvaluationRecordId == null)
                sEvaluationRecordId = Session["EvaluationRecordId"].ToString();
              // Stored so that delete, add-photo and submit postbacks, which carry no query id,
              // still find the record.
              Session["EvaluationRecordId"] = sEvaluationRecordId;
            DataSet ds = evaluation.EvaluationRecord_Detail("tEvaluationRecord", sEvaluationRecordId);
            DataTable dt = ds.Tables[0];
            string sOptionName, sPicList;
            sOptionName = dt.Rows[0]["tOptionName"].ToString();
            sPicList = dt.Rows[0]["tPicList"].ToString();
            lblOptionName.Text ="问题：" + sOptionName;
            sCheckOper = dt.Rows[0]["tCheckOper"].ToString();
            sCheckDate = string.Format("{0:yyyy-MM-dd}",dt.Rows[0]["dCheckDate"]);
            lblCheckOper.Text = sCheckOper;
            lblCheckDate.Text = sCheckDate;
           

                // On first load the box is empty, so it takes the stored tResult, or failing that
                // the issue name plus a rectified suffix; when called after a delete postback it
                // keeps the text the user has typed.
                string sResult = txtResult.Text.ToString().Trim();
                if (sResult == "")
                {
                    sResult = dt.Rows[0]["tResult"].ToString();
                    if (sResult == "")
                        sResult = sOptionName + "已整改";
                    txtResult.Text = sResult;
                    Session["sResult"] = txtResult.Text.ToString();
                }
            
            #endregion
            #region//存储照片DataGrid1
            // sPicList is the stored list of inspection photo ids, so this grid shows the photos
            // taken during the check.
            DataSet ds1 = evaluation.CpPicList_PicId("tCpPicList", sPicList);
            DataTable dt1 = ds1.Tables[0];
            DataGrid1.DataSource = dt1;
            DataGrid1.DataBind();
            #endregion
            #region
            //已经整改的实地巡检项目
            DataSet ds2 = evaluation.CpPicList_EvaluationRecordId("MyPic", sEvaluationRecordId, "");
            // Result photos linked to this record; they feed the second grid below.
            DataTable dt2 = ds2.Tables[0];

            // A non-zero state means the result was already submitted: the stored text, submitter
            // and date are shown, and the add buttons and the delete column (index 1) are hidden.
            if ((Convert.ToInt16 (dt.Rows[0]["nResultState1"]) != 0))
            {
                txtResult.Text = dt.Rows[0]["tResult"].ToString();
                lblResultOper.Text = "整改结果提交者：" + dt.Rows[0]["tResultOper"].ToString();
                lblResultDate.Text = "整改上传日期：" + string.Format("{0:yyyy-MM-dd}", dt.Rows[0]["dResultDate"]);

                btnAddPic.Visible = false;
                btnAddResult.Visible = false;
                DataGrid.Columns[1].Visible = false;
            }
            // With no result photos the grid is hidden rather than shown empty.
            if (dt2.Rows.Count == 0)
            {
                DataGrid.Visible = false;
            }
            else
            {
                DataGrid.DataSource = dt2;
                DataGrid.DataBind();
            }

            #endregion
        }

        #endregion

        /// <summary>
        /// Only data rows get hover highlighting, which stores the old colour in the client
        /// variable c, and a delete confirmation on the button in cell 4; cancelling returns false,
        /// so no postback happens.
        /// </summary>
        protected void DataGrid_ItemDataBound(Object sender, DataGridItemEventArgs e)
        {
            if ((e.Item.ItemType == ListItemType.Item) || (e.Item.ItemType == ListItemType.AlternatingItem))
            {
                e.Item.Attributes.Add("onmouseover", "c=this.style.backgroundColor;this.style.backgroundColor='#1e90ff'");
                e.Item.Attributes.Add("onmouseout", "this.style.backgroundColor=c");
                ((Button)e.Item.Cells[4].Controls[0]).Attributes.Add("onclick", "return confirm('确认删除?')");

            }
        }
     
       
        #region
        /// <summary>
        /// After deleting the photo whose id is the command argument, the remaining photos are
        /// re-queried. The record's id list, count and result text are then rewritten, and
        /// FillResult redraws the page. DelNum is not checked.
        /// </summary>
        protected void DataGrid_DeleteCommand(Object sender, DataGridCommandEventArgs e)
        {
            string sPicId = e.CommandArgument.ToString();
            int DelNum = evaluation.EvaluationPicList_Delete("", sPicId);

            sEvaluationRecordId = Session["EvaluationRecordId"].ToString();
            DataSet ds = evaluation.CpPicList_EvaluationRecordId("tCpPicList", sEvaluationRecordId, "");
            DataTable dt = ds.Tables[0];
            string sPicList = "";
            int iPicNum = dt.Rows.Count;
            string sResultDate, sResultOper, sResult;
            sResultDate = Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss");
            sResultOper = Session["Name"].ToString();
            sResult = txtResult.Text.ToString().Trim();
            // Remaining photos with ids 5 and 7 give "5,7" and a count of 2; none left gives ""
            // and 0.
            for (int m = 0; m < dt.Rows.Count; m++)
            {
                sPicList = sPicList + dt.Rows[m]["iId"].ToString() + ",";
            }
            if (sPicList != "")
            {
                sPicList = sPicList.Substring(0, sPicList.Length - 1);
            }
            AddResult = evaluation.EvaluationRecord_Update_PicResultList(sEvaluationRecordId, sResult, sPicList, iPicNum.ToString(), sResultDate, sResultOper);
            FillResult();
        }
        

        #endregion
        /// <summary>
        /// Returns to the address that the calling page stored in session.
        /// </summary>
        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            string backurl= Session["cp_result_add_h5_RetURL"].ToString();
            Response.Redirect(backurl);
        }
        /// <summary>
        /// Keeps the session copy of the result text in step with the box.
        /// </summary>
        protected void txtResult_TextChanged(object sender, System.EventArgs e)
        {
            Session["sResult"] = txtResult.Text.ToString();
        }

        /// <summary>
        /// The folders are created before redirecting so the upload page can write into them.
        /// </summary>
        protected void btnAddPic_Click(object sender, System.EventArgs e)
        {
            Create_Path();
            Response.Redirect("cp_pic_result_h5.aspx"); 
            
        }
        
        /// <summary>
        /// Builds root/CheckDate for full-size images and root/small/CheckDate for thumbnails. The
        /// date comes from Session["CheckDate"], not from the record. Directory.CreateDirectory
        /// also creates missing parent folders.
        /// </summary>
        public void Create_Path()
        {
            sCheckDate = Session["CheckDate"].ToString();
            string p = "";
            //1 大图片
            p = sCpPicPath + "/" + sCheckDate;
            if (!Directory.Exists(p))
            {
                Directory.CreateDirectory(p);
            }
            //小图片
            p = sCpPicPath + "/small/" + sCheckDate;
            if (!Directory.Exists(p))
            {
                Directory.CreateDirectory(p);
            }
     
        }

        protected void btnAddResult_Click(object sender, System.EventArgs e)
        {
            // PostOK stays false unless the update below returns 1; on failure the user remains on
            // this page.
            Session["PostOK"] = false;
            sEvaluationRecordId = Session["EvaluationRecordId"].ToString();
            DataSet ds = evaluation.CpPicList_EvaluationRecordId("tCpPicList", sEvaluationRecordId, "");
            DataTable dt = ds.Tables[0];
            string sPicList = "";
            int iPicNum = dt.Rows.Count;
            string sResultDate, sResultOper, sResult;
            sResultDate = Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss");
            sResultOper = Session["Name"].ToString();
            sResult = txtResult.Text.ToString().Trim();
            for (int m = 0; m < dt.Rows.Count; m++)
            {
                sPicList = sPicList + dt.Rows[m]["iId"].ToString() + ",";
            }
            if (sPicList != "")
            {
                sPicList = sPicList.Substring(0, sPicList.Length - 1);
            }

            // Writes the text, the rebuilt photo id list, the count, the time and the operator,
            // using EvaluationRecord_Update_Result rather than the update method used on delete.
            AddResult = evaluation.EvaluationRecord_Update_Result(sEvaluationRecordId, sResult, sPicList, iPicNum.ToString(), sResultDate, sResultOper);
            if (AddResult == 1)
            {
                Session["PostOK"] =true;
                string backurl = Session["cp_result_add_h5_RetURL"].ToString();
                Response.Redirect(backurl);
            }

        }

        protected void DataGrid_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        
    }

}
