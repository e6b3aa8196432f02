/*
 * Shows the PDF records linked to one document id for the mobile site. On the first request,
 * Page_Load copies the building, building code and file name from session into labels and calls
 * Show_Table. Show_Table reads the id from the query string, asks AboutVote.DocPdfList_List for
 * the rows and binds the first returned table to the grid. The return button redirects to a URL
 * that another page stored in session.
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
    public partial class doc_pdf_list_h5 : System.Web.UI.Page
    {
        public AboutVote vote = new AboutVote();
        public String sDocId = "0";
        public String sFileName;
        public String sBuilding;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Stores this page's full URL under a session key so a page opened from here can send
            // the user back. It runs on postbacks too, so the stored URL matches the latest
            // request.
            Session["doc_pdf_disp_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            if (!IsPostBack)
            {
                sDocId = Request.QueryString["id"] ?? "";
                // Expects Building, BuildingCode and FileName to be in session already; the index
                // page sets the first two. If any of them is absent, ToString on the null entry
                // throws and the page fails to load.
                sBuilding = Session["Building"].ToString();
                lblBuilding.Text = sBuilding;
                lblBuildingCode.Text = Session["BuildingCode"].ToString();
                sFileName = Session["FileName"].ToString();
                lblFileName.Text = sFileName;
                // The grid is filled only on the first request, and postbacks do not query again.
                Show_Table();
            }
        }

        public void Show_Table()
        {
            Fill_QueryCond();
            // The id is read again here so it is set even when Show_Table runs without Page_Load
            // having assigned it. A missing id becomes an empty string rather than null.
            sDocId = Request.QueryString["id"] ?? "";
            // Only the first table of the returned DataSet is shown, so the rows must come back in
            // that table.
            DataSet ds = vote.DocPdfList_List("DocPdfList", sDocId);
            DataGrid.DataSource = ds.Tables[0];
            DataGrid.DataBind();
            this.DataGrid.Visible = true;
        }

        public void Fill_QueryCond()
        {
        }

        protected void btnReturn_Click(object sender, EventArgs e)
        {
            // Reads the return URL that another page stored under this key. If no URL was stored,
            // ToString on the null entry throws before the redirect.
            string tURL = Session["doc_pdf_list_h5_RetURL"].ToString();
            Response.Redirect(tURL);
        }


        private System.Web.UI.WebControls.FileUpload postedFile = null;

        private System.Web.HttpPostedFile myFile = null;

        /// <summary>
        /// 保存目录
        /// </summary>
        private string savePath = "userfile";

        /// <summary>
        /// 扩展名限制
        /// </summary>
        private string extensionLim = ".pdf";

        /// <summary>
        /// 文件大小限制（以字节为单位）；设为0无限制
        /// </summary>
        private int fileLengthLim = 0;

        /// <summary>
        /// 该属性标识上传的文件的完整路径和名称，上传成功为文件名，失败则为空字符串
        /// </summary>
        private string filePath = "";

        /// <summary>
        /// 保存文件方式：0为原名覆盖，1为用时间作文件名，2为随机名称，R为原名
        /// </summary>
        private string fileSaveMethod = "R";

        /// <summary>
        /// 给用户返回的消息
        /// </summary>
        private string message = "";

        /// <summary>
        /// 表示上传文件
        /// </summary>
        public System.Web.HttpPostedFile MyFile
        {
            set { this.myFile = value; }
            get { return this.myFile; }
        }

        /// <summary>
        /// 保存目录
        /// </summary>
        public string SavePath
        {
            set { this.savePath = value; }
            get { return this.savePath; }
        }

        /// <summary>
        ///  扩展名限制
        /// </summary>
        public string ExtensionLim
        {
            set { this.extensionLim = value; }
            get { return this.extensionLim; }
        }

        /// <summary>
        /// 文件大小限制（以字节为单位）；设为0无限制
        /// </summary>
        public int FileLengthLim
        {
            set { this.fileLengthLim = value; }
            get { return this.fileLengthLim; }
        }

        /// <summary>
        /// 该属性标识上传的文件的完整路径和名称，上传成功为文件名，失败为空字符串
        /// </summary>
        public string FilePath
        {
            set { this.filePath = value; }
            get { return this.filePath; }
        }

        /// <summary>
        /// 保存文件方式：0为原名覆盖，1为用时间作文件名，2为随机名称，R为原名
        /// </summary>
        public string FileSaveMethod
        {
            set { this.fileSaveMethod = value; }
            get { return this.fileSaveMethod; }
        }

        /// <summary>
        /// 给用户返回的消息
        /// </summary>
        public string Message
        {
            get { return this.message; }
        }

        /// <summary>
        /// 标记是否已经上传过
        /// </summary>
        private bool haveLoad;
        public bool HaveLoad
        {
            get { return this.haveLoad; }
            set { this.haveLoad = value; }
        }
    }
}
