/*
 * Lists the documents of the building held in session and accepts a file upload. The posted field
 * "f" is checked against an extension list and a size limit, saved in a per-building folder below
 * the configured document path, and recorded with DocList_Insert; the grid is then rebound.
 * Show_Table always calls Fill_QueryCond first, because the query fields last only one request and
 * must be refilled from session. The other buttons return to the main page, open the PDF upload
 * page, or create today's picture folders before opening the picture upload page.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;
using System.IO;

namespace WebVote.MobileVote
{
	public class doc_upload_h5 : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.WebControls.Label lblBuildingCode;

		protected System.Web.UI.HtmlControls.HtmlTable tabDsp; //信息输入界面
		protected System.Web.UI.WebControls.Button btnReturn;
		protected System.Web.UI.HtmlControls.HtmlTable tabQuery;
		protected System.Web.UI.WebControls.Button btnPdfUpload;
		protected System.Web.UI.WebControls.Button btnOK;
		protected System.Web.UI.WebControls.Literal ltlFile;
		protected System.Web.UI.WebControls.DataGrid DataGrid;
		/// <summary>
		/// Read whenever the page object is built, which is every request; doubled backslashes in
		/// the configured value are reduced to single ones.
		/// </summary>
		public string sDocPicPath = ConfigurationSettings.AppSettings["WebVote.docPicPath"].ToString().Replace(@"\\", @"\");

		public string sClassCode;
		public string sClass;
		public string sFileName;
		public string sBuilding;
		public string sManager;
		public AboutVote vote = new AboutVote();
		public string sOwnerId = "0";
		HttpPostedFile postedFile = null;

		/// <summary>
		/// These properties expose the upload settings below, but the upload handler reads the
		/// private fields directly.
		/// </summary>
		public HttpPostedFile MyFile
		{
			set { myFile = value; }
			get { return myFile; }
		}
		public string SavePath
		{
			set { savePath = value; }
			get { return savePath; }
		}
		public string ExtensionLim
		{
			set { extensionLim = value; }
			get { return extensionLim; }
		}
		public int FileLengthLim
		{
			set { fileLengthLim = value; }
			get { return fileLengthLim; }
		}
		public string FilePath
		{
			get { return filePath; }
			set { filePath = value; }
		}
		public string FileSaveMethod
		{
			get { return fileSaveMethod; }
			set { fileSaveMethod = value; }
		}
		public string Message
		{
			get { return message; }
		}
		public bool HaveLoad
		{
			get { return haveLoad; }
			set { haveLoad = value; }
		}
		HttpPostedFile myFile = null;
		private string savePath = "userfile";
		/// <summary>
		/// The uploaded extension is lowercased and searched for as a substring of this
		/// comma-separated list.
		/// </summary>
		private string extensionLim = ".pdf,.doc,.docx,.xls,.xlsx,.jpg,.jpeg";//各阅读页能打开的类型
		/// <summary>
		/// This is compared with the file size in whole kilobytes, ContentLength / 1024 with
		/// integer division, so a file of 20480 KB plus up to 1023 bytes still passes.
		/// </summary>
		private int fileLengthLim = 20480;//KB,同Web.config的maxRequestLength
		private string filePath = "";
		private string fileSaveMethod = "R";
		private string message = "";
		private bool haveLoad = false;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Set on every load, postbacks included.
			Session["doc_edit_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
			if (!IsPostBack)
			{
				sBuilding = Session["Building"].ToString();
				lblBuilding.Text = sBuilding;
				lblBuildingCode.Text = Session["BuildingCode"].ToString();
				tabDsp.Visible = true;
                DataSet dsClass = new DataSet();
                dsClass = vote.Class_List(lblBuildingCode.Text.ToString());

				Show_Table();
			}
		}
		public void Show_Table()
		{
            Fill_QueryCond();
            // Requires OwnerId in session; ToString on a missing key throws.
            sOwnerId = Session["OwnerId"].ToString();
            // The class code "0101" is fixed, and sFileName and sManager are the empty strings set
            // by Fill_QueryCond.
            DataSet ds = vote.DocList_List("DocList", "0101",sBuilding, sFileName, sManager,"", "", "", "", "", "");
			DataGrid.DataSource = ds.Tables[0]; DataGrid.DataBind(); DataGrid.Visible = true;
		}
		public void Fill_QueryCond()
		{
			sClass = "全部";
			sBuilding = Session["Building"].ToString();
			lblBuilding.Text = sBuilding;
			lblBuildingCode.Text = Session["BuildingCode"].ToString();
			sFileName = "";
			sManager = "";
		}
		protected void btnReturn_Click(object sender, System.EventArgs e)
		{
			String sRetURL = Session["vote_main_h5"].ToString();
			Response.Redirect(@sRetURL);
		}

		protected void btnUpload_Click(object sender, System.EventArgs e)
		{
			string strBuildingCode = lblBuildingCode.Text.ToString().ToUpper();
			string strBuilding = lblBuilding.Text.ToString();
			string strFileName = "";
			string strFilePath = "";
			string strClass = "最新信息";
			string strDisp = "-1";

			strClass = vote.Get_Building_Class(strBuildingCode);
			// strDisp starts as "-1", matches no case, and stays "-1"; strVote starts as "2" and
			// becomes "0" below.
			switch (strDisp)
			{
				case "1": strDisp = "-1"; break;
				case "2": strDisp = "0"; break;
			}
			string strVote = "2";
			switch (strVote)
			{
				case "1": strVote = "-1"; break;
				case "2": strVote = "0"; break;
			}
			string strManager = "-1";
			// The issue, start, close and operation dates are all today's date as yyyy-MM-dd.
			string strIssueDate = Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");
			string strStartDate = Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");
			string strCloseDate = Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");
			string strOper = Session["Name"].ToString();
			string strOperDate = Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");
			string strFile = "";
			string strType = "";

			postedFile = Request.Files["f"];
			// A zero-length upload skips the whole branch without setting a message.
			if (postedFile.ContentLength > 0)
			{
				strFile = Path.GetFileName(postedFile.FileName);
				strType = Path.GetExtension(strFile);
				//----检查是否符合条件,非法则记录提示
				if (strType == "" || extensionLim.IndexOf(strType.ToLower()) < 0)
				{
					message = "不能上传该类型文件，您只能上传以下文件：" + extensionLim;
				}
				if (postedFile.ContentLength / 1024 > fileLengthLim)
				{
					message = "上传的文件大于最大限制：" + fileLengthLim + "KB";
				}
				if (message != "")
				{
					return;
				}
				strBuilding = Session["Building"].ToString();
				// The building name is appended directly to the configured value, with only a
				// trailing "/" added after it.
				string realPath = ConfigurationSettings.AppSettings["WebVote.docPath"] + strBuilding + "/";    //服务器内部地址
				if (!Directory.Exists(realPath))
				{
					Directory.CreateDirectory(realPath);
				}
                postedFile.SaveAs(realPath + strFile);
                // Replace removes every occurrence of the extension text, so "minutes.pdf" becomes
                // "minutes" and "a.pdf.pdf" becomes "a".
                strFileName = strFile.Replace(strType, "");
                strFilePath = realPath + strFile;
                // The stored path is the full server path, including the file name.
                int iReturn = vote.DocList_Insert(strFileName, strFilePath, strClass,strDisp, strVote, strIssueDate, strStartDate, strCloseDate, strBuildingCode,strBuilding,
					strManager, strOper, strOperDate);
				// Only a return value of 1 rebinds the grid and hides the query table.
				if (iReturn == 1)
				{
					this.Show_Table();
					tabQuery.Visible = false;
				}
			}
		}

		protected void btnSelect_Click(object sender, System.EventArgs e)
		{
			tabQuery.Visible = true;
		}

        protected void btnPdfUpload_Click(object sender, System.EventArgs e)
        {
            String sURL = "doc_upload_pdf_h5.aspx";
            Response.Redirect(@sURL);
        }

        protected void btnOK_Click(object sender, System.EventArgs e)
        {
            Save_Para();
        }

        public void Save_Para()
        {
            string sFilePath = "";
            string sTodayPath = System.DateTime.Now.ToString("yyyy-MM-dd");
            // Creates a folder named for today (yyyy-MM-dd) under the picture path and a matching
            // one under "small". CreateDirectory also makes the "small" level if it is missing and
            // leaves existing folders as they are.
            sFilePath = sDocPicPath + "/" + sTodayPath;
            if (!Directory.Exists(sFilePath))
            {
                Directory.CreateDirectory(sFilePath);
            }
            sFilePath = sDocPicPath + "/small/" + sTodayPath;
            if (!Directory.Exists(sFilePath))
            {
                Directory.CreateDirectory(sFilePath);
            }
            // The redirect comes only after both folders have been created.
            Response.Redirect("doc_upload_pic_h5.aspx");
        }

    }
}
