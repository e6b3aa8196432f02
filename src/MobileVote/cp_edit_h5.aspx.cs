/*
 * Mobile page for editing one evaluation record, chosen by the id query value, within the building
 * stored in session. Show_Detail fills the item and option dropdowns, the free-text option name,
 * the check date, the building, the log status and a checkbox list of the record's pictures. It
 * runs on first load and again after btnOK updates the picture list. Changing the item reloads its
 * options, and changing the option shows its score, standard code and picture flag. btnSave and
 * btnDelete redirect on success, as btnReturn does, to the URL in session key cp_edit_h5_RetURL.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using WebClassOne;
using WebVote.AboutAdmin;


namespace WebVote.MobileVote
{
    public class cp_edit_h5 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.HtmlControls.HtmlTable TABLE2;
        protected System.Web.UI.HtmlControls.HtmlTable TABLE5;
        protected System.Web.UI.WebControls.CheckBoxList lstPic;
        protected System.Web.UI.HtmlControls.HtmlTable TABLE4;
        protected System.Web.UI.WebControls.Label lblCheckDate;
        protected System.Web.UI.WebControls.Label txtCheckDate;
        protected System.Web.UI.WebControls.Label txtBuilding;
        protected System.Web.UI.WebControls.Label lblAuditOper;
        protected System.Web.UI.WebControls.Label txtAuditOper;
        protected System.Web.UI.WebControls.Label lblItem;
        protected System.Web.UI.WebControls.DropDownList ddlItem;
        protected System.Web.UI.WebControls.Label lblOption;
        protected System.Web.UI.WebControls.DropDownList ddlOption;
        protected System.Web.UI.WebControls.TextBox txtOption;
        protected System.Web.UI.WebControls.Label lblScore;
        protected System.Web.UI.WebControls.Label lblStandardCode;
        protected System.Web.UI.WebControls.Label lblNeedPic;
        protected System.Web.UI.WebControls.Label txtStatus;
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.Button btnDelete;
        protected System.Web.UI.WebControls.Button btnOK;

        public string retURL;
        public string shome;
        public int AddResult;
        public int result;
        public string sNeedPic;
        public string sItemCode;
        public string sItemName;
        public string sStandardCode;
        public string sStandardName;
        public string sOptionCode;
        public string sOptionName;
        public string sCheckDate;
        public string sBuilding;
        public string sBuildingCode;
        public string sCheckOper;
        public string sEvaluationLogId;
        public string sEvaluationRecordId;
        public string sScore;

        /// <summary>
        /// Every read and write of records, logs, options and pictures goes through this object.
        /// </summary>
        public AboutEvaluation evaluation = new AboutEvaluation();

        public string sYear = "";
        public string sPicFile = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // Postbacks skip the reload, so the controls keep the state restored from view state.
            if (!IsPostBack)
            {
                Show_Detail();
            }
        }
        public void Show_Detail()
        {
            string sPicList = "";
            // Session keys BuildingCode and Name must be set; calling ToString on a missing key
            // throws NullReferenceException.
            sBuildingCode = Session["BuildingCode"].ToString();
            sEvaluationRecordId = System.Convert.ToString(Request.QueryString["id"]);
            txtAuditOper.Text = Session["Name"].ToString();
            
            DataSet ds = new DataSet();
            DataSet ds1 = new DataSet();
            ds = evaluation.EvaluationRecord_Detail("EvaluationRecord", sEvaluationRecordId);
            // Exactly one matching record is required; with zero or several, the controls are left
            // as they were.
            if (ds.Tables[0].Rows.Count == 1)
            {
                DataRowView rowDetail = ds.Tables[0].DefaultView[0];
                // Item

                DataSet mydsItemList = new DataSet();
                mydsItemList = evaluation.CpItemList("tCpItem", sBuildingCode);
                ddlItem.DataSource = mydsItemList.Tables[0].DefaultView;
                // No DataValueField is set, so each item's value is its text, which lets
                // SelectedValue below select the item by name.
                ddlItem.DataTextField = mydsItemList.Tables[0].Columns["tName"].ToString();
                ddlItem.DataBind();
                mydsItemList = null;

                sItemName = rowDetail.Row["tItemName"].ToString();
                // The stored item name must be in the building's list; setting SelectedValue to a
                // value that isn't there throws ArgumentOutOfRangeException.
                ddlItem.SelectedValue = sItemName;

                DataSet mydsOptionList = new DataSet();
                mydsOptionList = evaluation.CpOptionList("tCpOption", sItemName, sBuildingCode);
                ddlOption.DataSource = mydsOptionList.Tables[0].DefaultView;
                ddlOption.DataTextField = mydsOptionList.Tables[0].Columns["tName"].ToString();
                ddlOption.DataValueField = mydsOptionList.Tables[0].Columns["tCode"].ToString();
                ddlOption.DataBind();
                mydsOptionList = null;
                // The option is selected by its stored code, while txtOption below shows the
                // stored option name, which can differ from the dropdown text.
                ddlOption.SelectedValue = rowDetail.Row["tOptionCode"].ToString();

                txtOption.Text = rowDetail.Row["tOptionName"].ToString();

                sEvaluationLogId = rowDetail.Row["iEvaluationLogId"].ToString();
                sPicList = rowDetail.Row["tPicList"].ToString();

                // This status text is what btnDelete later compares against 初审通过.
                txtStatus.Text = evaluation.Get_EvaluationLogStatus(sEvaluationLogId);

                ds1 = evaluation.EvaluationLog_Detail("CpLog", sEvaluationLogId);

                // The date and building are filled only when exactly one log row is found.
                if (ds1.Tables[0].Rows.Count == 1)
                {
                    rowDetail = ds1.Tables[0].DefaultView[0];
                    txtCheckDate.Text = string.Format("{0:yyyy-MM-dd}", rowDetail.Row["dCheckDate"]);

                    txtBuilding.Text = rowDetail.Row["tBuilding"].ToString();
                
                }


                DataSet dsPic = new DataSet();
                DataTable dtPic = new DataTable();
                // sPicList is passed as stored; btnOK writes it as picture ids joined by commas.
                dsPic = evaluation.CpPicList_PicId("tCpPicList", sPicList);

                dtPic = dsPic.Tables[0];
                if (dtPic.Rows.Count == 0)
                {
                }
                else
                {
                    lstPic.Items.Clear();
                    for (int i = 0; i < dtPic.Rows.Count; i++)
                    {
                        sPicFile = dtPic.Rows[i]["tPicPath"].ToString();
                        
                        ListItem li = new ListItem();
                        // Text is raw HTML: a 144 by 108 thumbnail followed by a line break and
                        // the 删除 caption, so ticking an item marks that picture for removal. Value
                        // is the picture id.
                        li.Text = string.Format("<img src='{0}' Height='108' Width='144' >", sPicFile) + "</BR>删除";
                        li.Value = dtPic.Rows[i]["iId"].ToString();
                        lstPic.Items.Add(li);

                    }
                }

            }
        }

        protected void btnReturn_Click(object sender, EventArgs e)
        {
            // Throws NullReferenceException if the return URL is missing from session.
            string sRetURL = Session["cp_edit_h5_RetURL"].ToString();
            Response.Redirect(sRetURL);
        }


        protected void btnDelete_Click(object sender, EventArgs e)
        {
            sEvaluationRecordId = System.Convert.ToString(Request.QueryString["id"]);
            // A trimmed status of 初审通过 blocks deletion; the alert is sent as a script in the
            // response, and the record is left unchanged.
            if (txtStatus.Text.Trim() == "初审通过")
            {
                Response.Write("<script>alert('已审核，不能删除！')</script>");
            }
            else
            {
                int iSuccess = evaluation.EvaluationRecord_Delete(sEvaluationRecordId);

                // Any result other than 1 re-renders the page with no message.
                if (iSuccess == 1)
                {
                    string sRetURL = Session["cp_edit_h5_RetURL"].ToString();
                    Response.Redirect(sRetURL);
                }
            }

        }

        protected void btnOK_Click(object sender, EventArgs e)
        {
            sEvaluationRecordId = System.Convert.ToString(Request.QueryString["id"]);
            // The need-picture flag is looked up by the selected option's display text.
            sNeedPic = evaluation.Get_NeedPic(ddlOption.SelectedItem.Text.ToString());
            string sBack;
            bool bCheck = true;
            sBack = "";
            // Keeps the ids of the pictures that are not ticked. Items 11, 12 and 13 with 12
            // ticked give 11,13, once the trailing comma is cut.
            for (int i = 0; i < lstPic.Items.Count; i++)
            {
                if (lstPic.Items[i].Selected != true)
                {
                    sBack = sBack + lstPic.Items[i].Value + ",";
                }
            }
            // An empty list, meaning every picture ticked or none present, is accepted only when
            // the option's flag is 0; otherwise nothing is written.
            if (sBack == "")
            {
                if (sNeedPic == "0")
                {
                    bCheck = true;
                }
                else
                {
                    bCheck = false;
                }
            }
            else
            {
                bCheck = true;
                sBack = sBack.Substring(0, sBack.Length - 1);
            }

            if (bCheck)
            {
                // On a result of 1 the page is refilled, so the list shows only the pictures that
                // were kept.
                int iSuccess = evaluation.EvaluationRecord_tPicList_Update(sEvaluationRecordId, sBack);

                if (iSuccess == 1)
                {
                    Show_Detail();
                }
            }
        }

        protected void ddlItem_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The options are reloaded only when the building code is present and not empty; the
            // Building key must also be set.
            if (Session["BuildingCode"] != null)
            {
                if (Session["BuildingCode"].ToString() != "")
                {
                    sItemName = ddlItem.SelectedItem.Text.ToString();
                    sBuilding = Session["Building"].ToString();
                    sBuildingCode = Session["BuildingCode"].ToString();

                    DataSet mydsOptionList = new DataSet();
                    mydsOptionList = evaluation.CpOptionList("tCpOption", sItemName, sBuildingCode);
                    ddlOption.DataSource = mydsOptionList.Tables[0].DefaultView;
                    ddlOption.DataTextField = mydsOptionList.Tables[0].Columns["tName"].ToString();
                    ddlOption.DataValueField = mydsOptionList.Tables[0].Columns["tCode"].ToString();
                    ddlOption.DataBind();
                    mydsOptionList = null;

                    // The script written into the response makes the browser jump to the lblOption
                    // anchor after the postback.
                    Response.Write("<script>location.href = \"#lblOption\";</script>");
                }
            }
        }

        protected void btnSave_Click(object sender, EventArgs e)
        {

            string sMsg = "";
            bool bCheck = true;
            // Uses the 24-hour format, so a quarter past one in the afternoon becomes 13:15:00.
            string sCurrentDate = System.Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss");

            sEvaluationRecordId = System.Convert.ToString(Request.QueryString["id"]);

            sCheckOper = Session["Name"].ToString();
            sBuilding = Session["Building"].ToString();
            sBuildingCode = Session["BuildingCode"].ToString();

            sItemName = ddlItem.SelectedItem.Text.ToString();
            sOptionCode = ddlOption.SelectedValue.ToString();
            sOptionName = txtOption.Text.ToString();
            // The free-text name wins; when it is blank, the dropdown's text is stored instead.
            if (sOptionName == "")
            {
                sOptionName = ddlOption.SelectedItem.Text.ToString();
            }
            sScore = lblScore.Text.ToString();
            sStandardCode = lblStandardCode.Text.ToString();

            // lblScore holds a minus sign and the score, set by ddlOption_SelectedIndexChanged.
            // Substring(1) strips the sign, so -5 becomes 5, and an empty label gives 0.
            if (sScore == "")
            {
                sScore = "0";
            }
            else
            {
                sScore = sScore.Substring(1);
            }
            bCheck = true;

            if (bCheck)
            {

                // The record id, item name, option code and name, operator and time are written; a
                // result of 1 returns to the saved URL.
                int iSuccess = evaluation.EvaluationRecord_Update(sEvaluationRecordId, sItemName, sOptionCode, sOptionName, sCheckOper, sCurrentDate);
                if (iSuccess == 1)
                {
                    string sRetURL = Session["cp_edit_h5_RetURL"].ToString();
                    Response.Redirect(sRetURL);
                }
                else
                {
                }
            }
        }


        protected void ddlOption_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The free-text option box is shown whenever the option changes.
            txtOption.Visible = true;
            sBuilding = Session["Building"].ToString();
            sBuildingCode = Session["BuildingCode"].ToString();
            if (sBuildingCode.Trim() != "")
            {
                sNeedPic = evaluation.Get_NeedPic(ddlOption.SelectedItem.Text.ToString());
                // Score, standard code and need-picture flag are all looked up by the option's
                // display text, not its code.
                sScore = evaluation.Get_Score(ddlOption.SelectedItem.Text.ToString());
                sStandardCode = evaluation.Get_StandardCode(ddlOption.SelectedItem.Text.ToString());
                // The minus sign prefix here is the one btnSave strips off again.
                lblScore.Text = "-" + sScore;
                lblNeedPic.Text = sNeedPic;
                lblStandardCode.Text = sStandardCode;
            }
        }


        protected void txtOption_TextChanged(object sender, EventArgs e)
        {

        }
    }
}
