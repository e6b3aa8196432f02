/*
 * Receives a recorded audio clip as the raw request body and files it under a repair request. On a
 * first, non-postback request, Page_Load reads the whole input stream into a byte array and passes
 * it to SaveBlobAsMp3. For a non-empty body, that method adds an audio log row, writes the bytes
 * into today's folder, links the file to the log row and redirects to the request details. An
 * empty body leaves the page to render normally.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;

using WebClassOne;
using System.Data.SqlClient;
using System.IO;

namespace WebVote.MobileVote
{
	/// <summary>
	/// repair_recorder_h5 的摘要说明。
	/// </summary>
	public class repair_recorder_h5 : System.Web.UI.Page
	{
        public string sRepairPicPath = System.Configuration.ConfigurationSettings.AppSettings["WebVote.repairPicPath"].ToString().Replace(@"\\", @"\");
        public AboutRepair repair = new AboutRepair();

        protected System.Web.UI.HtmlControls.HtmlForm Form2;
        protected System.Web.UI.WebControls.Label lblInputDate;
        protected System.Web.UI.WebControls.Label lblInputOper; 
        protected System.Web.UI.WebControls.Button btnReturn;
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Needs the session Name on every request, postbacks included.
            lblInputOper.Text = Session["Name"].ToString().Trim();
            lblInputDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
            if (!IsPostBack)
            {
                byte[] blobData;
                Stream postData = Request.InputStream;
                blobData = new byte[postData.Length];
                postData.Read(blobData, 0, blobData.Length);
                SaveBlobAsMp3(blobData);
            }
        }
        public void SaveBlobAsMp3(byte[] blobData)
        {
            // Relative prefix stored in the database, while the file itself is written under the
            // configured physical root; both share the date folder and file name.
            string saveBlobPath = @"../RepairPic";
            string sRepairRequestId = Session["RepairRequestId"].ToString().Trim();
            string sName = Session["Name"].ToString().Trim();
            string sRelation = Session["Relation"].ToString().Trim();
            string sContentType = "audio";
            string sInputDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string sDateFolder = DateTime.Now.ToString("yyyy-MM-dd");
            int i = 0;
            string sRepairLogId = "";
            if (blobData.Length > 0)
            {
                // The log row is type "3" with content "audio". Its id is then found again by
                // request id, operator, the same sInputDate string and that content.
                i = repair.RepairLog_Insert(sRepairRequestId, sName, sInputDate, sRelation, sContentType, "3");
                sRepairLogId = repair.Get_RepairLogId(sRepairRequestId, sName, sInputDate, sContentType);

                // create a unique name for the file
                string sFileName = "";
                sFileName = sRepairRequestId;
                // E.g. request id 57 gives 57_audio, followed by the 14-digit local timestamp and
                // .mp3.
                sFileName = sFileName + "_audio" + Convert.ToDateTime(DateTime.Now).ToString("yyyyMMddHHmmss") + ".mp3";
                string strFileName = sRepairPicPath + "/" + sDateFolder + "/" + sFileName;
                string strFileName_SQL = saveBlobPath + "/" + sDateFolder + "/" + sFileName;

                // create the file
                Directory.CreateDirectory(sRepairPicPath + "/" + sDateFolder);
                File.WriteAllBytes(strFileName, blobData);
                // Checks up to 10000 times that the written file exists, and links it to the log
                // row on the first hit.
                for (int num = 0; num < 10000; num++)
                {
                    if (File.Exists(strFileName))
                    {
                        i = repair.RepairPicList_Insert(sRepairRequestId, sRepairLogId, strFileName_SQL);
                        break;
                    }
                }
                Session["RepairRequestId"] = sRepairRequestId;
                // repair_detail_h5 reads its id from repairrequestid, so with only id in the query
                // it falls back to the session value set just above.
                string url = "repair_detail_h5.aspx?id=" + sRepairRequestId;
                Response.Redirect(url);
            }
        }
        /// <summary>
        /// Returns to the URL that repair_detail_h5 stored under repair_audio_h5_RetURL.
        /// </summary>
        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            String RetURL = Session["repair_audio_h5_RetURL"].ToString();
            Response.Redirect(RetURL);
        }
    }
}
