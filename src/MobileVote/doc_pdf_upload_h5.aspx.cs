/*
 * Mobile page that attaches a PDF to one document. On first load it takes the document id from the
 * "id" query parameter and the building and file name from session, shows them, and binds that
 * document's PDF list to a hidden grid. On upload it checks the file's extension and size and
 * saves the file under the configured docPath plus a building folder, but only if the resolved
 * path stays inside docPath. It then records the saved path through DocPdfList_Insert and, when
 * that returns 1, redirects to doc_edit_h5.aspx. The return button goes to a URL the session must
 * hold.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;
using System.Data.SqlClient;
using System.IO;


namespace WebVote.MobileVote
{
    /// <summary>
    /// doc_pdf_upload_h5 的摘要说明。
    /// </summary>
    public class doc_pdf_upload_h5 : System.Web.UI.Page
    {

        protected System.Web.UI.HtmlControls.HtmlForm form1;
        public AboutVote vote = new AboutVote();

        protected System.Web.UI.WebControls.Label lblFileName;

        public string sFileName;
        protected System.Web.UI.WebControls.Label lblBuilding;
        protected System.Web.UI.WebControls.Label lblBuildingCode;
        public string sBuilding;
        public string sDocId = "0";

        protected System.Web.UI.HtmlControls.HtmlTable tabDsp;
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.WebControls.Button btnSelect;
        protected System.Web.UI.HtmlControls.HtmlTable tabQuery;
        protected System.Web.UI.HtmlControls.HtmlInputText txtPath;
        protected System.Web.UI.HtmlControls.HtmlInputFile f;
        protected System.Web.UI.WebControls.Button btnUpload;
        protected System.Web.UI.WebControls.Literal ltlFile;
        protected System.Web.UI.WebControls.DataGrid DataGrid;

        private System.Web.HttpPostedFile postedFile = null;

        private System.Web.HttpPostedFile myFile = null;
        private string savePath = "userfile";
        private string extensionLim = ".pdf";
        /// <summary>
        /// Limit in KB, compared against the posted size after integer division by 1024.
        /// </summary>
        private int fileLengthLim = 1024; //文件大小，单位：KB
        private string filePath = "";
        private string fileSaveMethod = "R"; //保存方式，R随机名字，O原名字，C自定义名字
        private string message = "";  //给用户提供的信息        
        //文件域对象
        public System.Web.HttpPostedFile MyFile
        {
            get { return myFile; }
            set { myFile = value; }
        }
        //上传文件的保存路径（相对于程序启动）
        public string SavePath
        {
            get { return savePath; }
            set { savePath = value; }
        }
        //限制上传文件类型（小写字母表示）
        public string ExtensionLim
        {
            get { return extensionLim; }
            set { extensionLim = value; }
        }
        //限制上传文件长度（KB）
        public int FileLengthLim
        {
            get { return fileLengthLim; }
            set { fileLengthLim = value; }
        }
        //文件的操作路径，在此可以防止文件同名问题
        public string FilePath
        {
            get { return filePath; }
            set { filePath = value; }
        }
        //文件保存方式
        public string FileSaveMethod
        {
            get { return fileSaveMethod; }
            set { fileSaveMethod = value; }
        }
        //错误提示
        public string Message
        {
            get { return message; }
        }

        private bool haveLoad;
        public bool HaveLoad
        {
            get { return haveLoad; }
            set { haveLoad = value; }
        }

        protected void Page_Load(object sender, System.EventArgs e)
        {

            if (!IsPostBack)
            {
                // Public fields do not survive postbacks, so every handler re-reads the id from
                // the query string, which the page needs.
                sDocId = Request.QueryString["id"].ToString() ?? "";
                // Without a building in session, the page writes a script that closes the window
                // and skips all binding, but the request itself still completes.
                if (Session["Building"] == null)
                    Response.Write("<script>window.opener=null;window.close();</script>");
                else
                {
                    sBuilding = Session["Building"].ToString();
                    lblBuilding.Text = sBuilding;
                    // BuildingCode and FileName are read whenever Building is set, so all three
                    // session entries must be present together.
                    lblBuildingCode.Text = Session["BuildingCode"].ToString();
                    sFileName = Session["FileName"].ToString();
                    lblFileName.Text = sFileName;
                    Show_Table();
                }


            }
        }


        public void Show_Table()
        {

            Fill_QueryCond();
            sDocId = Request.QueryString["id"].ToString() ?? "";
            DataSet ds = vote.DocPdfList_List("DocPdfList", sDocId);
            DataGrid.DataSource = ds.Tables[0];
            DataGrid.DataBind();
            // The list is bound but hidden, so it is fetched without being displayed.
            DataGrid.Visible = false;

        }

      
        public void Fill_QueryCond()
        {

        }

        protected void btnReturn_Click(object sender, EventArgs e)
        {
            // Session must hold the return address under this key, or ToString fails on null.
            string strUrl = Session["doc_pdf_upload_h5_RetURL"].ToString();
            Response.Redirect(strUrl);
          }


        protected void btnUpload_Click(object sender, EventArgs e)
        {
            string url = "";
            string fileName = "";
            string Editor = Session["Name"].ToString().Trim();
            string sDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            // The building comes from the label, whose text is kept across the postback in view
            // state.
            sBuilding = lblBuilding.Text.ToString();

            string sFileName = "";
            string sExtension = "";

            sDocId = Request.QueryString["id"].ToString() ?? "";

            // "f" is the name of the file input, matching the HtmlInputFile field.
            postedFile = Request.Files["f"];
            if (postedFile.ContentLength > 0)
            {
                sFileName = Path.GetFileName(postedFile.FileName);
                // The extension includes the dot and is taken after the last dot: "plan.v2.PDF"
                // gives ".PDF".
                sExtension = sFileName.Substring(sFileName.LastIndexOf('.'));  //取文件扩展名
                // The lowered extension must appear within extensionLim, so with ".pdf" both
                // ".pdf" and ".PDF" pass.
                if (extensionLim.IndexOf(sExtension.ToLower()) < 0)
                {
                    message = "不能上传该类型文件，您只能上传以下文件：" + extensionLim;
                }

                // Integer division rounds down: 1,049,599 bytes gives 1024 KB and passes, while
                // 1,049,600 bytes gives 1025 and is rejected.
                if (postedFile.ContentLength / 1024 > fileLengthLim)
                {
                    message = "上传的文件大于最大限制：" + fileLengthLim + "KB";
                }

                // Either check only sets message, so both run before this single early exit.
                if (message != "")
                {
                    return;
                }

                //保存文件上传

                string sBaseFolder = System.Configuration.ConfigurationSettings.AppSettings["WebVote.docPath"];
                // The setting is joined directly to the building name, so it must end with a path
                // separator.
                string sSavePath = sBaseFolder + sBuilding + "/";
                // A name that resolves outside the base folder is refused before any folder is
                // created or file is written.
                if (!IsUnderFolder(sBaseFolder, sSavePath + sFileName))
                {
                    message = "文件名无效";
                    return;
                }
                if (!System.IO.Directory.Exists(sSavePath))
                {
                    System.IO.Directory.CreateDirectory(sSavePath);                    
                }
                
                postedFile.SaveAs(sSavePath+sFileName);  //保存文件
                url = sFileName.Replace(sExtension, "");  //取文件名
                fileName= sSavePath+sFileName;

                // The full saved path, not just the name, is stored with the document id, time and
                // editor.
                int AddResult = vote.DocPdfList_Insert(sDocId, fileName, sDate, Editor);
                // Only a result of exactly 1 counts as success; otherwise the page stays as it is
                // and shows no message.
                if (AddResult == 1)
                {

                    Show_Table();
                    btnSelect.Visible = true;
                    Response.Redirect("doc_edit_h5.aspx");
                    
                }

            }
        }

        /// <summary>
        /// Both paths are resolved with Path.GetFullPath, so ".." segments are applied first. The
        /// file path is accepted only if it begins, ignoring case, with the base's full form plus a
        /// trailing '/'.
        /// </summary>
        private static bool IsUnderFolder(string baseFolder, string path)
        {
            string root = Path.GetFullPath(baseFolder).TrimEnd('/') + "/";
            return Path.GetFullPath(path).StartsWith(root, StringComparison.OrdinalIgnoreCase);
        }

        protected void lbtnUpload_Click(object sender, EventArgs e)
        {
            btnUpload.Visible = true;
        }

        protected void btnSelect_Click(object sender, EventArgs e)
        {
            // Hides the select button and shows the query table.
            btnSelect.Visible = false;
            tabQuery.Visible = true;
        }
 

}
}
