/*
 * Holds two mobile page classes. The first edits one document record. On first load it reads the
 * record by id, fills the class and status drop-downs from lists for the record's building code,
 * and sets four yes/no drop-downs from the record's flags. It then lists the record's pictures and
 * PDF attachments as check-box items, and only recent items can be checked for deletion. Saving
 * turns the drop-down values back into flag strings, can copy a JPG file under a new name, and
 * returns to a URL kept in Session. The second class lists unused evaluation pictures for the
 * Session's evaluation log and deletes the checked ones.
 */
using System;
using System.IO;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using WebClassOne;

namespace WebVote.MobileVote
{
    /// <summary>
    /// Page state lives in the controls and in Session. The public string fields are rebuilt on
    /// each request, so handlers read the id back from lblDocId rather than from sDocId.
    /// </summary>
    public class doc_edit_h5 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.TextBox txtBuilding;
        protected System.Web.UI.WebControls.Label lblDocId;
        protected System.Web.UI.WebControls.Label lblInputDate;
        protected System.Web.UI.WebControls.Label lblNo;
        protected System.Web.UI.WebControls.Label lblInputOper;
        protected System.Web.UI.WebControls.Label lblFileName;
        protected System.Web.UI.WebControls.Label lblFilePath;
        protected System.Web.UI.WebControls.TextBox txtFileName;
        protected System.Web.UI.WebControls.Label lblClass;
        protected System.Web.UI.WebControls.DropDownList ddlClass;
        protected System.Web.UI.WebControls.Label lblStatus;
        protected System.Web.UI.WebControls.DropDownList ddlStatus;
        protected System.Web.UI.WebControls.Label lblIssueDate;
        protected System.Web.UI.WebControls.TextBox txtIssueDate;
        protected System.Web.UI.WebControls.Button btnIssueDateSelect;
        protected System.Web.UI.WebControls.Calendar calIssueDate;
        protected System.Web.UI.WebControls.Label lblDisp;
        protected System.Web.UI.WebControls.DropDownList ddlDisp;
        protected System.Web.UI.WebControls.Label lblManager;
        protected System.Web.UI.WebControls.DropDownList ddlManager;
        protected System.Web.UI.WebControls.Label lblWuYe;
        protected System.Web.UI.WebControls.DropDownList ddlWuYe;
        protected System.Web.UI.WebControls.Label lblVote;
        protected System.Web.UI.WebControls.DropDownList ddlVote;
        protected System.Web.UI.WebControls.Label lblMsg;
        protected System.Web.UI.WebControls.Button btnSave;
        protected System.Web.UI.WebControls.Button btnDisp;
        protected System.Web.UI.WebControls.Button btnPdfUpload;
        protected System.Web.UI.WebControls.Button btnOK;
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.WebControls.CheckBoxList lstPic;
        protected System.Web.UI.WebControls.Button btnDelete;
        protected System.Web.UI.WebControls.CheckBoxList lstPdf;
        protected System.Web.UI.WebControls.Button btnDeletePdf;

        //网站上传路径
        public string sDocPicPath = ConfigurationSettings.AppSettings["WebVote.docPicPath"].ToString().Replace(@"\\", @"\");
        //定义一个下面使用的方法对象
        public AboutVote vote = new AboutVote();
        /// <summary>
        /// Placeholder only; Page_Load replaces it on first load, and FillControl reads it again
        /// from lblDocId.
        /// </summary>
        public string sDocId = "0";
        public string sFileName = "";
        public string sBuilding = "";
        public string sBuildingCode = "";
        public string sCheckOper = "";
        public string sCheckDate = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            // This runs on every request, postbacks included, so the picture page, the PDF upload
            // page and the PDF display page can each redirect back to this exact URL.
            Session["doc_pic_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["doc_pdf_upload_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["doc_pdf_disp_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();

            if (!IsPostBack)
            {
                // An id in the query string wins and is copied into Session["DocId"]. Without one,
                // the id last stored in Session is used again, for example when a child page
                // redirects back here.
                if (Request.QueryString["id"] == null)
                {
                    sDocId = Session["DocId"].ToString() ?? "";
                }
                else
                {
                    sDocId = Request.QueryString["id"].ToString() ?? "";
                    Session["DocId"] = sDocId;
                }
                lblDocId.Text = sDocId;

                DataSet ds = new DataSet();
                // Only row 0 of the first table is read, so the id has to match an existing
                // record.
                ds = vote.DocList_List_iId(sDocId);

                txtBuilding.Text = ds.Tables[0].Rows[0]["tBuilding"].ToString();
                sBuildingCode = ds.Tables[0].Rows[0]["tBuildingCode"].ToString();
                lblNo.Text = ds.Tables[0].Rows[0]["iNo"].ToString();

                DataSet ds_class = new DataSet();
                // Class items use tName as both text and value, so the stored tClass is matched by
                // name. Status items use tCode as the value, so the stored tStatusCode selects the
                // item, and btnSave later reads both the name and the code.
                ds_class = vote.Class_List(sBuildingCode);
                ddlClass.DataSource = ds_class.Tables[0].DefaultView;
                ddlClass.DataTextField = ds_class.Tables[0].Columns["tName"].ToString();
                ddlClass.DataValueField = ds_class.Tables[0].Columns["tName"].ToString();
                ddlClass.DataBind();
                ddlClass.SelectedValue = ds.Tables[0].Rows[0]["tClass"].ToString();
                ds_class.Dispose();

                DataSet ds_status = new DataSet();
                ds_status = vote.Status_List(sBuildingCode);
                ddlStatus.DataSource = ds_status.Tables[0].DefaultView;
                ddlStatus.DataTextField = ds_status.Tables[0].Columns["tName"].ToString();
                ddlStatus.DataValueField = ds_status.Tables[0].Columns["tCode"].ToString();
                ddlStatus.DataBind();
                ddlStatus.SelectedValue = ds.Tables[0].Rows[0]["tStatusCode"].ToString();
                ds_status.Dispose();

                // The yyyy-MM-dd format matches what the calendar writes back and what
                // btnIssueDateSelect_Click parses.
                txtIssueDate.Text = Convert.ToDateTime(ds.Tables[0].Rows[0]["dIssueDate"]).ToString("yyyy-MM-dd");
                txtFileName.Text = ds.Tables[0].Rows[0]["tFileName"].ToString();
                lblFilePath.Text = ds.Tables[0].Rows[0]["tFilePath"].ToString();

                // Each stored boolean maps to drop-down value "1" for true and "2" for false.
                // btnSave_Click turns "1" into "-1" and "2" into "0".
                if (Convert.ToBoolean(ds.Tables[0].Rows[0]["bDisp"]))
                    ddlDisp.SelectedValue = "1";
                else
                    ddlDisp.SelectedValue = "2";

                if (Convert.ToBoolean(ds.Tables[0].Rows[0]["bVote"]))
                    ddlVote.SelectedValue = "1";
                else
                    ddlVote.SelectedValue = "2";

                if (Convert.ToBoolean(ds.Tables[0].Rows[0]["bManager"]))
                    ddlManager.SelectedValue = "1";
                else
                    ddlManager.SelectedValue = "2";

                if (Convert.ToBoolean(ds.Tables[0].Rows[0]["bWuYe"]))
                    ddlWuYe.SelectedValue = "1";
                else
                    ddlWuYe.SelectedValue = "2";

                sFileName = txtFileName.Text.ToString();
                Session["FileName"] = sFileName;
                lblInputOper.Text = Session["Name"].ToString().Trim();
                // This is today's date at first load. Save_Para uses it as the name of the picture
                // folders.
                lblInputDate.Text = DateTime.Now.ToString("yyyy-MM-dd");

                // The attachment lists are built only on first load and rebuilt after a delete. On
                // other postbacks they come back from view state.
                FillControl();
            }
        }

        /// <summary>
        /// Rebuilds both check-box lists from the database for the id held in lblDocId. An empty
        /// list hides its delete button. Each item value is the row iId, which the delete handlers
        /// pass to the data layer.
        /// </summary>
        protected void FillControl()
        {
            sDocId = lblDocId.Text.ToString();
            string sFullFileName;

            DataSet ds = new DataSet();
            DataTable myTable = new DataTable();
            string tUpdtDate = "";
            string tUpdtOper = "";

            // The "Desc" argument is passed on as the ordering of the picture rows.
            ds = vote.DocPicList_DocId("tDocPicList", sDocId, "Desc");
            myTable = ds.Tables[0];
            lstPic.Items.Clear();

            if (myTable.Rows.Count == 0)
            {
                btnDelete.Visible = false;
            }
            else
            {
                btnDelete.Visible = true;

                for (int i = 0; i < myTable.Rows.Count; i++)
                {
                    sFullFileName = myTable.Rows[i]["tPicPath"].ToString();
                    tUpdtDate = String.Format("{0:yyyy-MM-dd}", myTable.Rows[i]["dUpdtDate"]);
                    tUpdtOper = myTable.Rows[i]["tUpdtOper"].ToString();

                    // A relative path is turned into an absolute address. For example,
                    // "../pics/a.jpg" becomes the files base address plus "pics/a.jpg".
                    // Backslashes are then made forward slashes, and the result is HTML-encoded
                    // because it sits inside the src attribute.
                    sFullFileName = sFullFileName.Replace("../", "http://files.example/doc/");
                    sFullFileName = HttpUtility.HtmlEncode(sFullFileName.Replace(@"\","/"));

                    ListItem li = new ListItem();
                    
                    // The update date is cut to the day and parsed as midnight. A picture dated
                    // exactly 30 days back therefore falls before DateTime.Now.AddDays(-30) once
                    // the current time is past midnight, and is disabled. Only the enabled items
                    // carry the delete caption.
                    if (Convert.ToDateTime(tUpdtDate) >= DateTime.Now.AddDays(-30))
                    {
                        // The item text is raw HTML: a 300 by 400 image, a line break and the
                        // update date in brackets.
                        li.Text = String.Format("<img src='" + sFullFileName + "' Height='400' Width='300' >", i.ToString().PadLeft(4, '0')) +
                                "</br>删除上图(" + tUpdtDate + ")";
                        li.Enabled = true;
                    }
                    else
                    {
                        li.Text = String.Format("<img src='" + sFullFileName + "' Height='400' Width='300' >", i.ToString().PadLeft(4, '0')) +
                                "</br>(" + tUpdtDate + ")";
                        li.Enabled = false;
                    }
                    li.Value = myTable.Rows[i]["iId"].ToString();
                    lstPic.Items.Add(li);
                }
            }
            //Pdf文件加入 begin

            DataSet ds_pdf = new DataSet();
            DataTable myTable_pdf = new DataTable();
            string htmlFileName="";

            ds_pdf = vote.DocPdfList_List("tDocPdfList", sDocId);
            myTable_pdf = ds_pdf.Tables[0];
            lstPdf.Items.Clear();

            if (myTable_pdf.Rows.Count == 0)
            {
                btnDeletePdf.Visible = false;
            }
            else
            {
                btnDeletePdf.Visible = true;

                for (int i = 0; i < myTable_pdf.Rows.Count; i++)
                {
                    tUpdtDate = String.Format("{0:yyyy-MM-dd}", myTable_pdf.Rows[i]["dUpdtDate"]);
                    tUpdtOper = myTable_pdf.Rows[i]["tUpdtOper"].ToString();

                    ListItem li = new ListItem();
                    li.Text = myTable_pdf.Rows[i]["htmlFileName"].ToString() + "</br>删除(" + tUpdtDate + ")";
                    li.Value = myTable_pdf.Rows[i]["iId"].ToString();
                    // Both sides are yyyy-MM-dd strings, so a PDF can be checked for deletion only
                    // on the same calendar day it was last updated.
                    if (tUpdtDate== DateTime.Now.ToString("yyyy-MM-dd"))
                        li.Enabled = true;
                    else
                        li.Enabled = false;
                    lstPdf.Items.Add(li);
                }
            }
        }

        protected void btnOK_Click(object sender, System.EventArgs e)
        {
            Save_Para();
        }

        /// <summary>
        /// Makes sure two folders named after lblInputDate exist, one directly under the configured
        /// picture path and one under its "small" subfolder. It then moves to the picture page,
        /// which can return here through the Session key set in Page_Load.
        /// </summary>
        public void Save_Para()
        {
            string sPath = "";

            sCheckDate = lblInputDate.Text.ToString();

            //大图Path建立
            sPath = sDocPicPath + "/" + sCheckDate;

            if (!Directory.Exists(sPath))
            {
                Directory.CreateDirectory(sPath);
            }

            //小图Path建立
            sPath = sDocPicPath + "/small/" + sCheckDate;

            if (!Directory.Exists(sPath))
            {
                Directory.CreateDirectory(sPath);
            }

            Response.Redirect("doc_pic_h5.aspx");
        }

        /// <summary>
        /// With no stored return URL, the page writes a script that closes the browser window.
        /// Otherwise it redirects to the stored URL.
        /// </summary>
        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            if (Session["doc_edit_h5_RetURL"] == null)
                Response.Write("<script>" + "window.opener=null;window.close();" + "</" + "script>");
            else
            {
                string strRetURL = Session["doc_edit_h5_RetURL"].ToString();
                Response.Redirect(strRetURL);
            }
        }
        /// <summary>
        /// Checks every item in the picture list; the user still has to press delete.
        /// </summary>
        protected void btnAll_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < lstPic.Items.Count; i++)
            {
                lstPic.Items[i].Selected = true;
            }
        }

        /// <summary>
        /// Deletes each checked picture by its iId. The success alert is written after the loop
        /// whatever each call returned. FillControl then reloads the list so deleted rows are gone.
        /// </summary>
        protected void btnDelete_Click(object sender, System.EventArgs e)
        {
            string sId;
            int EditResult = 0;

            for (int i = 0; i < lstPic.Items.Count; i++)
            {
                if (lstPic.Items[i].Selected)
                {
                    sId = lstPic.Items[i].Value;
                    EditResult = vote.DocPicList_Delete(sId);

                    if (EditResult == 1)
                    {
                    }
                }
            }
            Response.Write("<script>alert('照片清理成功，请继续！')</script>");
            FillControl();
        }

        /// <summary>
        /// The building name and code come from Session, not from the loaded record, and the code
        /// is upper-cased before saving.
        /// </summary>
        protected void btnSave_Click(object sender, System.EventArgs e)
        {
            //传递Session的变量
            string sBuildingCode = Session["BuildingCode"].ToString().ToUpper();
            string sBuilding = Session["Building"].ToString();

            string sFileName = txtFileName.Text.ToString();
            string sFilePath = lblFilePath.Text.ToString();
            string sClass = ddlClass.SelectedItem.Value.ToString();
            string sStatus = ddlStatus.SelectedItem.Text.ToString();
            string sStatusCode = ddlStatus.SelectedItem.Value.ToString();

            // "1" becomes "-1" and "2" becomes "0". Any other value passes through unchanged. The
            // same mapping repeats for the vote, manager and WuYe flags below.
            string sDisp = ddlDisp.SelectedItem.Value.ToString();
            switch (sDisp)
            {
                case "1":
                    sDisp = "-1";
                    break;
                case "2":
                    sDisp = "0";
                    break;
            }

            string sVote = ddlVote.SelectedItem.Value.ToString();
            switch (sVote)
            {
                case "1":
                    sVote = "-1";
                    break;
                case "2":
                    sVote = "0";
                    break;
            }

            string sManager = ddlManager.SelectedItem.Value.ToString();
            switch (sManager)
            {
                case "1":
                    sManager = "-1";
                    break;
                case "2":
                    sManager = "0";
                    break;
            }

            string sWuYe = ddlWuYe.SelectedItem.Value.ToString();
            switch (sWuYe)
            {
                case "1":
                    sWuYe = "-1";
                    break;
                case "2":
                    sWuYe = "0";
                    break;
            }

            string sIssueDate = txtIssueDate.Text.ToString();
            string sRem = "";
            // The update date and the input date are both today's date as yyyy-MM-dd, not the
            // values shown on the page.
            string sUpdtDate = Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");
            string sDocId = lblDocId.Text.ToString();
            string sInputOper = Session["Name"].ToString();
            string sInputDate = Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");
            string tPicPath = "";
            string tFileExt = "";

            int EditResult = 0;

            if (sFileName != null)
            {
                // A name made only of spaces shows the prompt and nothing is saved.
                if (sFileName.TrimEnd() == "")
                {
                    lblMsg.Text = "请输入文件名";
                }
                else
                {
                    // The configured document path plus the building and "/" form a prefix, with
                    // "DocPic" in it replaced by the building name. Stripping that prefix and all
                    // backslashes from the stored path leaves the bare file name.
                    string sNewPath = ConfigurationSettings.AppSettings["WebVote.docPath"] + sBuilding + "/";
                    string sFullFileName = "";
                    sNewPath = sNewPath.Replace("DocPic", sBuilding);
                    tPicPath = sFilePath.Replace(sNewPath, "").Replace(@"\", "");

                    // The split is at the first dot. "abc.jpg" gives name "abc" and extension
                    // "jpg", but "a.b.jpg" gives extension "b.jpg", so that file is not renamed.
                    int iIdxPos = tPicPath.IndexOf(@".");

                    tFileExt = tPicPath.Substring(iIdxPos + 1);
                    tPicPath = tPicPath.Substring(0, iIdxPos);

                    //文件名只能修改jpg格式的
                    if (tFileExt.ToUpper() == "JPG")
                    {
                        // When the JPG name changed, every occurrence of the old name in the full
                        // path is replaced to form the copy's path. For example, ".../abc.jpg"
                        // with new name "xyz" becomes ".../xyz.jpg". The old file stays in place,
                        // and the record then points to the copy.
                        if (tPicPath != sFileName)
                        {
                            sFullFileName = sFilePath.Replace(tPicPath, sFileName);
                            File.Copy(sFilePath, sFullFileName);

                            sFilePath = sFullFileName;
                        }
                    }

                    EditResult = vote.DocList_Update(sDocId, sFileName, sFilePath, sClass, sStatus, sStatusCode, sDisp, sVote, sIssueDate, sRem, sUpdtDate, sBuildingCode, sBuilding, sManager, sWuYe, sInputOper, sInputDate);

                    // On a result of zero the page stays as it is, with no message.
                    if (EditResult >= 1)
                    {
                        string strRetURL = Session["doc_edit_h5_RetURL"].ToString();
                        Response.Redirect(strRetURL);
                    }
                }
            }
        }

        protected void btnIssueDateSelect_Click(object sender, System.EventArgs e)
        {
            // Opens the calendar preset to the date already in the text box, so the box must hold
            // a parseable date.
            calIssueDate.SelectedDate = Convert.ToDateTime(txtIssueDate.Text.ToString());
            calIssueDate.Visible = true;
        }

        protected void calIssueDate_SelectionChanged(object sender, System.EventArgs e)
        {
            txtIssueDate.Text = calIssueDate.SelectedDate.ToString("yyyy-MM-dd");
            calIssueDate.Visible = false;
        }

        /// <summary>
        /// Picks a viewer from the file's extension. Each test is a substring search, so ".doc"
        /// also matches ".docx" and ".xls" also matches ".xlsx". The order matters: a name
        /// containing ".doc" anywhere goes to the Word page first. Excel files go to an external
        /// online preview service, JPG files open directly from the files address, and anything
        /// else goes to the PDF page.
        /// </summary>
        protected void btnDisp_Click(object sender, System.EventArgs e)
        {
            // The Word and PDF viewer pages read these keys to return here.
            Session["vote_pdf_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["vote_word_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();

            string sDocId = lblDocId.Text.ToString();
            string sFileName = lblFilePath.Text.ToString();
            string sRetURL = "";
            // The path to show is the building text, a slash, and the name that Get_DocName
            // extracts from the stored file path.
            sFileName = txtBuilding.Text.ToString() + "/" + vote.Get_DocName(sFileName);

            if (sFileName.IndexOf(".doc") != -1)
            {
                sRetURL = "vote_word_h5.aspx?id=" + sDocId + " ";
            }
            else if(sFileName.IndexOf(".xls") != -1)
            {
                  sRetURL = "http://www.pfile.com.cn/api/profile/onlinePreview?url=http://files.example/doc/" +  sFileName + " ";
            }
            else
            {
                  if ( sFileName.IndexOf(".jpg") != -1 || sFileName.IndexOf(".jpeg") != -1)
                      sRetURL = "http://files.example/doc/" + sFileName + " ";
                  else
                      sRetURL = "vote_pdf_h5.aspx?id=" + sDocId + " ";
            }

            Response.Redirect(sRetURL);
        }

        protected void btnPdfUpload_Click(object sender, System.EventArgs e)
        {
            string sDocId = lblDocId.Text.ToString();
            // The upload page gets the document id in its query string.
            string sRetURL = "doc_pdf_upload_h5.aspx?id=" + sDocId + " ";
            Response.Redirect(sRetURL);
        }

        /// <summary>
        /// Works like the picture delete, on the PDF list. Each checked iId is deleted, the alert
        /// is written, and the list is reloaded.
        /// </summary>
        protected void btnDeletePdf_Click(object sender, System.EventArgs e)
        {
            string sId;
            int EditResult = 0;

            for (int i = 0; i < lstPdf.Items.Count; i++)
            {
                if (lstPdf.Items[i].Selected)
                {
                    sId = lstPdf.Items[i].Value;
                    EditResult = vote.DocPdfList_Delete(sId);

                    if (EditResult == 1)
                    {
                    }
                }
            }
            Response.Write("<script>alert('Pdf附件清理成功，请继续！')</script>");
            FillControl();
        }

        protected void ddlClass_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    }



    /// <summary>
    /// Lists the unused pictures of the evaluation log held in Session["EvaluationLogId"] and
    /// deletes the checked ones. It reads several Session keys, so those keys must be set before
    /// this page is opened.
    /// </summary>
    public class cp_pic_edit_h5 : System.Web.UI.Page
    {
        public int EditResult = 0;
        public int result = 0;       //是否有数据
        public String sItemName;
        public String sStandardCode;
        public String sOptionName;
        public String sCheckDate;
        public String sBuilding;
        public String sBuildingCode;
        public String sCheckOper;
        public String sEvaluationLogId;
        public string sScore;

        protected System.Web.UI.HtmlControls.HtmlForm Form2;
        protected System.Web.UI.WebControls.Label lblCheckDate;
        protected System.Web.UI.WebControls.Label lblCheckOper;
        protected System.Web.UI.WebControls.Label lblBuilding;
        protected System.Web.UI.WebControls.Label lblBuildingCode;
        protected System.Web.UI.WebControls.Label lblStatus;
        protected System.Web.UI.WebControls.Panel Panel2;
        protected System.Web.UI.WebControls.Button btnReturn2;
        protected System.Web.UI.WebControls.Button btnAll;
        protected System.Web.UI.WebControls.Label lblPic;
        protected System.Web.UI.WebControls.CheckBoxList lstPic;
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.WebControls.Button btnOK;

        //定义一个下面使用的方法对象
        public AboutEvaluation evaluation = new AboutEvaluation();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            //激活相对页面刷新定位标签
            MaintainScrollPositionOnPostBack = true;

            if (!IsPostBack)
            {
                FillControl();
            }
        }

        /// <summary>
        /// Reads the check operator, check date, building and building code from Session into the
        /// labels. It then lists each unused picture as a 100 by 75 image with a delete caption,
        /// with the row iId as the item value.
        /// </summary>
        protected void FillControl()
        {
            sEvaluationLogId = Session["EvaluationLogId"].ToString();

            sCheckOper = Session["CheckOper"].ToString();
            sCheckDate = Session["CheckDate"].ToString();
            sBuilding = Session["Building"].ToString();
            sBuildingCode = Session["BuildingCode"].ToString();

            lblCheckOper.Text = sCheckOper;
            lblCheckDate.Text = sCheckDate;
            lblBuilding.Text = sBuilding;
            lblBuildingCode.Text = sBuildingCode;

            string sFullFileName;

            DataSet ds = new DataSet();
            DataTable myTable = new DataTable();

            ds = evaluation.EvaluationPicListUnUsed("tEvaluationPicList", sEvaluationLogId);
            myTable = ds.Tables[0];
            lstPic.Items.Clear();

            if (myTable.Rows.Count == 0)
            {
            }
            else
            {
                for (int i = 0; i < myTable.Rows.Count; i++)
                {
                    // The stored path is used as-is, only HTML-encoded. Unlike the document page,
                    // no relative-path rewrite is done.
                    sFullFileName = HttpUtility.HtmlEncode(myTable.Rows[i]["tPicPath"].ToString());

                    ListItem li = new ListItem();

                    li.Text = String.Format("<img src='" + sFullFileName + "' Height='75' Width='100' >", i.ToString().PadLeft(4, '0')) + "删除";
                    li.Value = myTable.Rows[i]["iId"].ToString();
                    lstPic.Items.Add(li);
                }
            }
        }

        #region Web 窗体设计器生成的代码
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
        }
        #endregion

        /// <summary>
        /// Each checked picture is deleted by evaluation log id and picture id together. The alert
        /// is written whatever the results were, and the list is then rebuilt.
        /// </summary>
        protected void btnOK_Click(object sender, System.EventArgs e)
        {
            //首先更新数据库的信息
            sCheckDate = Session["CheckDate"].ToString();
            sBuilding = Session["Building"].ToString();
            sEvaluationLogId = Session["EvaluationLogId"].ToString();
            sCheckOper = Session["CheckOper"].ToString();

            string sId;

            for (int i = 0; i < lstPic.Items.Count; i++)
            {
                if (lstPic.Items[i].Selected)
                {
                    sId = lstPic.Items[i].Value;
                    EditResult = evaluation.EvaluationPicList_Delete(sEvaluationLogId, sId);

                    if (EditResult == 1)
                    {
                    }
                }
            }
            Response.Write("<script>alert('照片清理成功，请继续！')</script>");
            FillControl();
        }

        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            // Returns to the URL the calling page stored under this page's Session key.
            string strRetURL = Session["cp_pic_edit_h5_RetURL"].ToString();
            Response.Redirect(strRetURL);
        }

        /// <summary>
        /// Checks every picture item; deletion still needs btnOK.
        /// </summary>
        protected void btnAll_Click(object sender, System.EventArgs e)
        {
            for (int i = 0; i < lstPic.Items.Count; i++)
            {
                lstPic.Items[i].Selected = true;
            }
        }
    }
}
