/*
 * Handles a mobile page that uploads a PDF into the current building's document folder and records
 * it as a document entry. Page_Load saves the page's own URL in session. On first load it also
 * copies the building name and code from session into labels, which btnUpload_Click later reads
 * back. btnUpload_Click checks the posted file's extension and size, saves it under the configured
 * document path plus the building name, then inserts a row through AboutVote and redirects when
 * the insert returns 1. btnSelect_Click swaps the select button for the query table, and
 * btnReturn_Click goes back to a URL kept in session.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data;
using WebClassOne;
namespace WebVote.MobileVote
{
    public class doc_upload_pdf_h5 : System.Web.UI.Page
    {
        protected HtmlForm form1;
        protected Label lblBuilding;
        protected Label lblBuildingCode;
        protected HtmlTable tabDsp;
        protected Button btnReturn;
        protected Button btnSelect;
        protected HtmlTable tabQuery;
        protected HtmlInputText txtPath;
        protected HtmlInputFile f;
        protected Button btnUpload;
        protected Literal ltlFile;

        public AboutVote vote = new AboutVote();
        public string sOwnerId="0";
        public string sClassCode;
        public string sClass;
        public string sFileName;
        public string sBuilding;
        public string sManager;
        private bool haveLoad = false;             //判断是否已经在下载目录内找到下载文件        

        private HttpPostedFile postedFile = null;   //客户端上传的文件
        private HttpPostedFile myFile = null;       //服务端处理后保存的文件
        private string savePath = "userfile";       //保存路径
        private string extensionLim = ".pdf";       //限制类型
        /// <summary>
        /// Compared with the posted size after integer division by 1024, so a file passes while its
        /// whole-kilobyte count is at most 20480: 20,971,520 bytes gives 20480 and passes, while
        /// 20,972,544 bytes gives 20481 and is refused.
        /// </summary>
        private int fileLengthLim = 20480;          //限制大小(KB),同Web.config的maxRequestLength
        private string filePath="";                 //上传后文件的路径
        private string fileSaveMethod = "R";        //R-重命名;E-错误;C-替换
        /// <summary>
        /// Starts empty on each request because the page object is new per request; btnUpload_Click
        /// stops when either of its checks sets it, and the text stays readable through Message.
        /// </summary>
        private string message = "";                //错误信息

        #region 属性
        /// <summary>
        /// 客户端上传文件
        /// </summary>
        public HttpPostedFile MyFile
        {
            get { return this.myFile; }
            set { this.myFile = value; }
        }
        /// <summary>
        /// 上传目录
        /// </summary>
        public string SavePath
        {
            get { return this.savePath; }
            set { this.savePath = value; }
        }
        /// <summary>
        /// 类型限制
        /// </summary>
        public string ExtensionLim
        {
            get { return this.extensionLim; }
            set { this.extensionLim = value; }
        }
        /// <summary>
        /// 大小限制
        /// </summary>
        public int FileLengthLim
        {
            get { return this.fileLengthLim; }
            set { this.fileLengthLim = value; }
        }
        /// <summary>
        /// 文件保存的路径
        /// </summary>
        public string FilePath
        {
            get { return this.filePath; }
            set { this.filePath = value; }
        }
        /// <summary>
        /// 保存文件的方式
        /// </summary>
        public string FileSaveMethod
        {
            get { return this.fileSaveMethod; }
            set { this.fileSaveMethod = value; }
        }
        /// <summary>
        /// 获取错误状态
        /// </summary>
        public string Message
        {
            get { return this.message; }
        }
        /// <summary>
        /// 要为上传文件判断是否已经载入
        /// </summary>
        public bool HaveLoad
        {
            get
            {
                return this.haveLoad;
            }
            set
            {
                this.haveLoad = value;
            }
        }
        #endregion
        protected void Page_Load(object sender, EventArgs e)
        {
            // Saved on every request, postbacks included, so whatever page reads this key can
            // return to this exact URL with its query string.
            Session["doc_edit_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            if (!IsPostBack)
            {
                // Throws if the Building or BuildingCode session entries are missing; the label
                // text set here survives postbacks in view state, which is where the upload
                // handler reads the building code.
                sBuilding = Session["Building"].ToString();
                lblBuilding.Text = sBuilding;
                lblBuildingCode.Text = Session["BuildingCode"].ToString();
                tabDsp.Visible = true;
                DataSet ds = new DataSet();
                ds = vote.Class_List(lblBuildingCode.Text.ToString());
                Show_Table();
            }
        }
        public void Show_Table()
        {
            Fill_QueryCond();
            // Also throws when the OwnerId session entry is absent.
            sOwnerId = Session["OwnerId"].ToString();
        }
        #region 获取查询条件
        public void Fill_QueryCond()
        {
            sClass = "全部";
            sBuilding = Session["Building"].ToString();
            lblBuilding.Text = sBuilding;
            lblBuildingCode.Text = Session["BuildingCode"].ToString();
            sFileName = "";
            sManager = "";
        }
        protected void btnReturn_Click(object sender, EventArgs e)
        {
            // Requires the vote_main_h5 session entry; a missing one throws before any redirect.
            string sRetUrl = Session["vote_main_h5"].ToString();
            Response.Redirect(sRetUrl);
        }
        #endregion
        #region 上传文档
        protected void btnUpload_Click(object sender, EventArgs e)
        {
            int i;
            // The building code is upper-cased before it is stored; both values come from the
            // labels filled on first load.
            string sBuildingCode = lblBuildingCode.Text.ToString().ToUpper();
            string sBuilding = lblBuilding.Text.ToString();
            string sFileName = "";
            string sFilePath = "";
            string sClass = "最新信息";

            // Starts as -1, which matches neither case of the switch below, so the stored display
            // flag stays -1.
            string sDisp = "-1";
            sClass = vote.Get_Building_Class(sBuildingCode);

            switch (sDisp)
            {
                case "1":
                    sDisp = "-1";
                    break;
                case "2":
                    sDisp = "0";
                    break;
                default:
                    break;
            }

            // Starts as 2, which the switch turns into 0, so the stored vote flag is 0.
            string sVote = "2";

            switch (sVote)
            {
                case "1":
                    sVote = "-1";
                    break;
                case "2":
                    sVote = "0";
                    break;
                default:
                    break;
            }

            string sManager = "-1";
            // The issue date, deadline and current date are all today's date in yyyy-MM-dd form.
            string sIssueDate = System.Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");
            string sDeadLine = System.Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");
            string sCurrentDate = System.Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");
            string sOper = Session["Name"].ToString();
            string sOperDateTime = System.Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");
            //表单集合
            postedFile = Request.Files["f"];

            // Only a non-empty upload goes on; an empty posting ends the handler with no message
            // and no redirect.
            if (postedFile.ContentLength > 0)
            {
                // GetFileName strips any client-side folder, so a posted C:\docs\report.pdf
                // becomes report.pdf, which is both the saved file name and the base of the stored
                // document name.
                string extName = System.IO.Path.GetFileName(postedFile.FileName);
                string docName = extName;
                string docExtName = extName;
                docName = extName;
                i = docName.LastIndexOf('.');
                // GetExtension keeps the dot, giving .pdf for report.pdf, and gives an empty
                // string when the name has no dot.
                extName = System.IO.Path.GetExtension(extName);
                docExtName = System.IO.Path.GetExtension(docExtName);     //后缀,无点时为空
                //判断文件类型是否符合规定
                if (extName == "" || extensionLim.IndexOf(extName.ToLower()) < 0)
                {
                    // The lower-cased extension is looked up as a substring of extensionLim, so
                    // .PDF passes and .docx fails.
                    message = "不能上传该类型文件，您只能上传以下文件：" + extensionLim;
                }
                //判断上传文件大小是否符合规定
                if (postedFile.ContentLength / 1024 > fileLengthLim)
                {
                    message = "上传的文件大于最大限制：" + fileLengthLim + "KB";
                }
                // Both checks run before this test, so an oversized file of the wrong type reports
                // only the size message, which replaced the type message.
                if (message != "")
                {
                    return;
                }
                sBuilding = Session["Building"].ToString();
                 // The target folder is the configured docPath plus the building name from session
                 // and a slash; SaveAs then replaces any file of the same name already there.
                 string path = System.Configuration.ConfigurationSettings.AppSettings["WebVote.docPath"] + sBuilding +"/";     //发布
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
                //开始上传文件
                postedFile.SaveAs(path + docName);                             
                // Removing the extension gives the stored document name: report.pdf minus .pdf is
                // report.
                sFileName=docName.Replace(docExtName, "");
                sFilePath = path + docName;
                // Only a return of 1 redirects to doc_upload_h5.aspx; any other result leaves the
                // user on this page with no message.
                int r = vote.DocList_Insert(sFileName, sFilePath, sClass, sDisp, sVote, sIssueDate, sDeadLine, sCurrentDate, sBuildingCode, sBuilding, sManager, sOper, sOperDateTime);
                if (r == 1)
                {
                   Response.Redirect("doc_upload_h5.aspx");
                }
            }
        }
        #endregion
        protected void btnSelect_Click(object sender, EventArgs e)
        {
            // Shows the query table in place of the select button.
            btnSelect.Visible = false;
            tabQuery.Visible = true;
        }
    }
}
