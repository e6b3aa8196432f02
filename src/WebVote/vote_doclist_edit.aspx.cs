/*
 * Admin page that edits one document record and its pictures; every request needs "jusername" in
 * session. On first load it reads the record chosen by the "id" query parameter into the form and
 * binds the class and status lists for the record's building code. It maps stored flags to "1"/"2"
 * choices and lists the document's pictures as checkboxes. Uploads save a file under docPath plus
 * the building folder and put its path in txtFilePath. Save sends everything back through
 * DocList_Update, and the picture button deletes the checked pictures and rebuilds the list.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;
using System.Data.SqlClient;
using System.IO;
namespace WebVote.WebVote
{
	/// <summary>
	/// vote_doclist_edit 的摘要说明。
	/// </summary>
	public class vote_doclist_edit : System.Web.UI.Page
	{
        protected System.Web.UI.HtmlControls.HtmlForm Form1;

        public AboutVote vote = new AboutVote();
        public string sBuilding = "";
        public string sBuildingCode = "";

        protected System.Web.UI.HtmlControls.HtmlTable TABLE1;

        protected System.Web.UI.WebControls.Label lblBuilding;
        protected System.Web.UI.WebControls.TextBox txtBuilding;
        protected System.Web.UI.WebControls.TextBox txtBuildingCode;

        protected System.Web.UI.WebControls.Label lblClass;
        protected System.Web.UI.WebControls.DropDownList ddlClass;

        protected System.Web.UI.WebControls.Label lblStatus;
        protected System.Web.UI.WebControls.DropDownList ddlStatus;
 
        protected System.Web.UI.WebControls.Label lblDisp;
        protected System.Web.UI.WebControls.DropDownList ddlDisp;

        protected System.Web.UI.WebControls.Label lblVote;
        protected System.Web.UI.WebControls.DropDownList ddlVote;

        protected System.Web.UI.WebControls.Label lblManager;
        protected System.Web.UI.WebControls.DropDownList ddlManager;

        protected System.Web.UI.WebControls.Label lblWuYe;
        protected System.Web.UI.WebControls.DropDownList ddlWuYe;

        protected System.Web.UI.WebControls.Label lblFileName;
        protected System.Web.UI.WebControls.TextBox txtFileName;

        protected System.Web.UI.WebControls.Label lblNo;
        protected System.Web.UI.WebControls.TextBox txtNo;

        protected System.Web.UI.WebControls.Label lblFilePath;
        protected System.Web.UI.WebControls.TextBox txtFilePath;
        protected System.Web.UI.WebControls.FileUpload fileUpload;
        protected System.Web.UI.WebControls.Button btnUpload;
        protected System.Web.UI.WebControls.Literal literal;
        protected System.Web.UI.WebControls.Button btnDownload;

        protected System.Web.UI.WebControls.Label lblCurrentDate;
        protected System.Web.UI.WebControls.TextBox txtCurrentDate;

        protected System.Web.UI.WebControls.Label lblIssueDate;
        protected System.Web.UI.WebControls.TextBox txtIssueDate;
        protected System.Web.UI.WebControls.Button btnIssueDateSelect;
        protected System.Web.UI.WebControls.Calendar calIssueDate;

        protected System.Web.UI.WebControls.Label lblDeadLine;
        protected System.Web.UI.WebControls.TextBox txtDeadLine;
        protected System.Web.UI.WebControls.Button btnDeadLineSelect;
        protected System.Web.UI.WebControls.Calendar calDeadLine;
        protected System.Web.UI.WebControls.TextBox txtDocId;

        protected System.Web.UI.WebControls.Button btnOK;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.Button btnDelete;
        protected System.Web.UI.HtmlControls.HtmlTable TABLE2;
        protected System.Web.UI.WebControls.HyperLink HyperLink2;
        protected System.Web.UI.WebControls.CheckBoxList lstPic;
        protected System.Web.UI.WebControls.Button btnDeletePic;
        protected System.Web.UI.WebControls.HyperLink HyperLink1;
        public int AddResult = 0;
		protected void Page_Load(object sender, System.EventArgs e)
		{
            // The login check runs on postbacks too, so every button handler can rely on
            // "jusername" being set.
            if (Session["jusername"] == null)
            {
                Response.Redirect("login.aspx");
            }
            else
            {

                if (!IsPostBack)
                {
                    string id = Convert.ToString(Request.QueryString["id"]);
                    DataSet ds = new DataSet();
                    // The id must match a record, because row 0 is read directly below.
                    ds = vote.DocList_List_iId(id);
                    // The id is kept in a text box so that postback handlers, which cannot read
                    // the query string state, can read it from txtDocId.
                    txtDocId.Text = id;
                    txtBuilding.Text = ds.Tables[0].Rows[0]["tBuilding"].ToString();
                    txtBuildingCode.Text = ds.Tables[0].Rows[0]["tBuildingCode"].ToString();
                    sBuildingCode = txtBuildingCode.Text.ToString();

                    DataSet dsClass = new DataSet();
                    dsClass = vote.Class_List(sBuildingCode);

                    ddlClass.DataSource = dsClass.Tables[0].DefaultView;
                    ddlClass.DataTextField = dsClass.Tables[0].Columns["tName"].ToString();
                    // Class items use the name as both text and value, so the stored tClass name
                    // selects the item. Setting SelectedValue to a value missing from the bound
                    // list throws.
                    ddlClass.DataValueField = dsClass.Tables[0].Columns["tName"].ToString();
                    ddlClass.DataBind();
                    ddlClass.SelectedValue = ds.Tables[0].Rows[0]["tClass"].ToString();
                    dsClass.Dispose();

                    DataSet dsStatus = new DataSet();
                    dsStatus = vote.Status_List(sBuildingCode);

                    ddlStatus.DataSource = dsStatus.Tables[0].DefaultView;
                    ddlStatus.DataTextField = dsStatus.Tables[0].Columns["tName"].ToString();
                    // Status items carry tCode as value and show tName, so the stored tStatusCode
                    // selects the item, and btnOK reads both text and code back.
                    ddlStatus.DataValueField = dsStatus.Tables[0].Columns["tCode"].ToString();
                    ddlStatus.DataBind();
                    ddlStatus.SelectedValue = ds.Tables[0].Rows[0]["tStatusCode"].ToString();
                    dsStatus.Dispose();

                    // Dates are shown as yyyy-MM-dd; the calendar buttons later parse this text
                    // back with Convert.ToDateTime.
                    txtIssueDate.Text = Convert.ToDateTime(ds.Tables[0].Rows[0]["dIssueDate"]).ToString("yyyy-MM-dd");
                    txtDeadLine.Text = Convert.ToDateTime(ds.Tables[0].Rows[0]["dDeadLine"]).ToString("yyyy-MM-dd");
                    txtCurrentDate.Text = Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");

                    txtFileName.Text = ds.Tables[0].Rows[0]["tFileName"].ToString();
                    txtFilePath.Text = ds.Tables[0].Rows[0]["tFilePath"].ToString();
                    txtNo.Text = Convert.ToInt32(ds.Tables[0].Rows[0]["iNo"]).ToString("0");

                    // Each flag becomes choice "1" when true and "2" when false; btnOK turns these
                    // into "-1" and "0".
                    if (Convert.ToBoolean(ds.Tables[0].Rows[0]["bDisp"])) ddlDisp.SelectedValue = "1"; else ddlDisp.SelectedValue = "2";
                    if (Convert.ToBoolean(ds.Tables[0].Rows[0]["bVote"])) ddlVote.SelectedValue = "1"; else ddlVote.SelectedValue = "2";
                    if (Convert.ToBoolean(ds.Tables[0].Rows[0]["bManager"])) ddlManager.SelectedValue = "1"; else ddlManager.SelectedValue = "2";
                    if (Convert.ToBoolean(ds.Tables[0].Rows[0]["bWuYe"])) ddlWuYe.SelectedValue = "1"; else ddlWuYe.SelectedValue = "2";
                    // The download button is only ever made visible here; otherwise it keeps the
                    // visibility set in markup.
                    if (Convert.ToBoolean(ds.Tables[0].Rows[0]["bHasWord"])) btnDownload.Visible = true;

                    FillControl();
                }
            }
		}


        /// <summary>
        /// Rebuilds the picture checkbox list from DocPicList_DocId. Each item's text carries an
        /// img tag for the picture and its value is the picture's iId, which btnDeletePic passes to
        /// DocPicList_Delete.
        /// </summary>
        protected void FillControl()
        {

            string sUrl;
            string sDocId = txtDocId.Text.ToString();
            DataSet ds = new DataSet();
            DataTable dt = new DataTable();
            ds = vote.DocPicList_DocId("tDocPicList", sDocId, "");
            dt = ds.Tables[0];
            lstPic.Items.Clear();

            if (dt.Rows.Count == 0)
            {
            }
            else
            {
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    sUrl = dt.Rows[i]["tPicPath"].ToString();
                    // A leading "../" is replaced with the document site's base address and
                    // backslashes become slashes. For example, "../pics\a.jpg" becomes the base
                    // followed by "pics/a.jpg", which is then HTML-encoded for the attribute.
                    sUrl = sUrl.Replace("../", "http://portal.example/doc/");
                    sUrl = HttpUtility.HtmlEncode(sUrl.Replace(@"\", @"/"));
                    ListItem li = new System.Web.UI.WebControls.ListItem();
                    li.Text = string.Format("<img src='" + sUrl + "' Height='280' Width='210' >", i.ToString().PadLeft(4, '0')) + "删除";
                    li.Value = dt.Rows[i]["iId"].ToString();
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

        protected void btnOK_Click(object sender, EventArgs e)
        {

            // The building code is upper-cased before saving, while all other text is sent as
            // typed.
            string sBuildingCode = txtBuildingCode.Text.ToString().ToUpper();
            string sBuilding = txtBuilding.Text.ToString();
            string sFileName = txtFileName.Text.ToString();
            string sFilePath = txtFilePath.Text.ToString();
            string sClass = ddlClass.SelectedItem.Value.ToString();
            string sStatus = ddlStatus.SelectedItem.Text.ToString();
            string sStatusCode = ddlStatus.SelectedItem.Value.ToString();
            string sDisp = ddlDisp.SelectedItem.Value.ToString();
            string sVote = ddlVote.SelectedItem.Value.ToString();
            string sManager = ddlManager.SelectedItem.Value.ToString();
            string sWuYe = ddlWuYe.SelectedItem.Value.ToString();
            string sIssueDate = txtIssueDate.Text.ToString();
            string sDeadLine = txtDeadLine.Text.ToString();
            string sCurrentDate = Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");
            string sDocId = txtDocId.Text.ToString();

            string sClerk = Session["jusername"].ToString();
            string sDate = Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");

            // Choice "1" is stored as "-1" and "2" as "0". Any other value passes through
            // unchanged, and the same mapping is repeated for the three flags below.
            switch (sDisp)
            {
                case "1":
                    sDisp = "-1";
                    break;
                case "2":
                    sDisp = "0";
                    break;
            }

            switch (sVote)
            {
                case "1":
                    sVote = "-1";
                    break;
                case "2":
                    sVote = "0";
                    break;
            }

            switch (sManager)
            {
                case "1":
                    sManager = "-1";
                    break;
                case "2":
                    sManager = "0";
                    break;
            }


            switch (sWuYe)
            {
                case "1":
                    sWuYe = "-1";
                    break;
                case "2":
                    sWuYe = "0";
                    break;
            }

            // An empty name skips saving with no message, and a name of only spaces shows
            // "请输入文件名". Only other names reach DocList_Update.
            if (sFileName != "")
            {
                if (sFileName.TrimEnd() == "")
                {
                    Label6.Text = "请输入文件名";
                }

                else
                {
                    AddResult = vote.DocList_Update(sDocId, sFileName, sFilePath, sClass, sStatus, sStatusCode, sDisp, sVote, sIssueDate, sDeadLine, sCurrentDate, sBuildingCode, sBuilding, sManager, sWuYe, sClerk, sDate);
                    // Any result of 1 or more returns to the document list; otherwise the user is
                    // sent to the login page.
                    if (AddResult >= 1)
                    {            
                        Label6.Text = "文件更新成功，";
                        Response.Redirect("vote_doclist.aspx");
                    }

                        else
                            Response.Redirect("login.aspx");
                }
            }
        }

        protected void btnOK0_Click(object sender, EventArgs e)
        {

            string sDocId = txtDocId.Text.ToString();
            // Deletes the record by the id held in txtDocId. The success message appears only when
            // exactly 1 is returned, and the page does not navigate away.
            int Delete = vote.DocList_Delete(sDocId);
            if (Delete == 1)
            {
                Label6.Text = "删除成功!";
            }
        }

        #region 上下文处理
        protected void btnIssueDateSelect_Click(object sender, EventArgs e)
        {
            // The text box must hold a parsable date, or Convert.ToDateTime throws before the
            // calendar opens.
            calIssueDate.SelectedDate = Convert.ToDateTime(txtIssueDate.Text.ToString());
            calIssueDate.Visible = true;

        }


        protected void calIssueDate_SelectionChanged(object sender, EventArgs e)
        {
            // Writes the chosen date back in the same yyyy-MM-dd form and hides the calendar
            // again.
            txtIssueDate.Text = calIssueDate.SelectedDate.ToString("yyyy-MM-dd");
            calIssueDate.Visible = false;

        }
        protected void btnDeadLineSelect_Click(object sender, EventArgs e)
        {
            calDeadLine.SelectedDate = Convert.ToDateTime(txtDeadLine.Text.ToString());
            calDeadLine.Visible = true;

        }


        protected void calDeadLine_SelectionChanged(object sender, EventArgs e)
        {
            txtDeadLine.Text = calDeadLine.SelectedDate.ToString("yyyy-MM-dd");
            calDeadLine.Visible = false;

        }

        #endregion


        protected void btnUpload_Click(object sender, EventArgs e)
        {

            if (fileUpload.HasFile)
            {
                string saveToPath = Server.MapPath("~/temp/");
                string baseFolder = System.Configuration.ConfigurationSettings.AppSettings["WebVote.docPath"];
                // The building name is joined to docPath with no separator, so the setting must
                // end with one; a '/' is added only before the file name.
                saveToPath = baseFolder + txtBuilding.Text.ToString();
                string uploadName = Path.GetFileName(fileUpload.FileName);
                // A file name that resolves outside docPath is dropped silently, with nothing
                // saved and no message.
                if (!IsUnderFolder(baseFolder, saveToPath + @"/" + uploadName))
                {
                    return;
                }
                // The building folder is created on its first upload.
                if (!System.IO.Directory.Exists(saveToPath))
                {
                    System.IO.Directory.CreateDirectory(saveToPath);
                }
                saveToPath = saveToPath + @"/" + uploadName;
                // The full saved path goes into txtFilePath, which btnOK stores with the record
                // and btnDownload turns into a Word link.
                fileUpload.SaveAs(saveToPath);

                // Show link to file.
                txtFilePath.Text = saveToPath;
                // The link shown points at a temp/ path under the site, not at the folder where
                // the file was saved.
                literal.Text = string.Format("<a href='temp/{0}'>temp{0}</a>", uploadName); 

            }
        }
        /// <summary>
        /// Resolves both paths with Path.GetFullPath so ".." segments are applied. It accepts the
        /// path only if it begins, ignoring case, with the base's full form plus a trailing '/'.
        /// </summary>
        private static bool IsUnderFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(baseFolder).TrimEnd('/') + @"/";
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }
        protected void ddlVote_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The deadline picker is offered only when voting is set to "1".
            if (ddlVote.SelectedValue == "1")
                btnDeadLineSelect.Visible = true;
            else
               btnDeadLineSelect.Visible = false; 
        }
        protected void btnDownload_Click(object sender, EventArgs e)
        {

            string strPath = txtFilePath.Text.ToString();
            string sUrl;
            // Derives the Word file's address from the stored PDF path. For example, with docPath
            // "D:\docs\", the path "D:\docs\A/plan.pdf" becomes the document site's base followed
            // by "A/plan.docx".
            sUrl = strPath.Replace(".pdf", ".docx").Replace(System.Configuration.ConfigurationSettings.AppSettings["WebVote.docPath"], @"http://portal.example/doc/").Replace(@"\", @"/");
            Response.Redirect(sUrl);
        }

        protected void btnDeletePic_Click(object sender, EventArgs e)
        {
            string sPicId;
            int DelResult = 0;

            // Every checked picture is deleted one by one. Each result overwrites DelResult, so
            // only the last result is kept.
            for (int i = 0; i < lstPic.Items.Count; i++)
            {
                if (lstPic.Items[i].Selected)
                {
                    sPicId = lstPic.Items[i].Value;
                    DelResult = vote.DocPicList_Delete(sPicId);
                }
            }

            // The alert is written whatever the delete results were. FillControl then reloads the
            // list so deleted pictures disappear.
            Response.Write("<script>alert('照片清理成功，请继续！')</script>");
            FillControl();
        }
}
}
