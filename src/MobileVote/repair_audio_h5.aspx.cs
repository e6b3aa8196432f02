/*
 * Receives an audio clip posted as the raw request body, stores it as an MP3 in a dated folder and
 * links it to the repair request held in session. On first load, Page_Load reads the whole body
 * and hands the bytes to SaveBlobAsMp3. That method inserts a repair log entry, looks up its id,
 * writes the file, inserts a picture-list row pointing at the file and redirects to the request's
 * detail page.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data.SqlClient;
using System.IO;
using WebClassOne;

namespace WebVote.MobileVote
{
    public class repair_audio_h5 : System.Web.UI.Page
    {
        protected HtmlForm Form2;
        protected Label lblInputDate;
        protected Label lblInputOper;
        protected Button btnReturn;

        /// <summary>
        /// Doubled backslashes in the configured folder become single ones; this is the disk
        /// location, while the path stored in the database uses the relative ../RepairPic prefix.
        /// </summary>
        public string sRepairPicPath = System.Configuration.ConfigurationSettings.AppSettings["WebVote.repairPicPath"].ToString().Replace("\\\\", "\\");
        public AboutRepair repair = new AboutRepair();
        protected void Page_Load(object sender, EventArgs e)
        {
            lblInputOper.Text = Session["Name"].ToString().Trim(); ;
            lblInputDate.Text = DateTime.Now.ToString("yyyy-MM-dd");

            if (!IsPostBack)
            {
                Stream stream = Request.InputStream;
                // The buffer is sized to the whole request body, which is then read in a single
                // call.
                byte[] b = new byte[stream.Length];        //注意，是字符型，不是字符串型
                stream.Read(b, 0, b.Length);
                SaveBlobAsMp3(b);    //语音文件放入文件夹，放入数据库
            }
        }
        public void SaveBlobAsMp3(byte[] blobData)
        {
            string strPath = "../RepairPic";
            string strRecordId = Session["RepairRequestId"].ToString().Trim();
            string strOperator = Session["Name"].ToString().Trim();
            string strRelation = Session["Relation"].ToString().Trim();
            string sContentType = "audio";
            string sInputDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string sDateFolder = DateTime.Now.ToString("yyyy-MM-dd");

            int r = 0;
            string sRepairLogId = "";

            // An empty body writes no file, inserts no rows and does not redirect.
            if (blobData.Length > 0)
            {
                r = repair.RepairLog_Insert(strRecordId, strOperator, sInputDate, strRelation, sContentType, "3");
                // The new log id is found again by record id, operator, timestamp and content
                // type, so these must be the same values that were just inserted.
                sRepairLogId = repair.Get_RepairLogId(strRecordId, strOperator, sInputDate, sContentType);

                string fileName = "";
                fileName = strRecordId;
                // For record 57 this gives 57_audio followed by the yyyyMMddHHmmss time and .mp3,
                // so names are unique per record only down to the second.
                fileName = fileName + "_audio" + System.Convert.ToDateTime(DateTime.Now).ToString("yyyyMMddHHmmss")+".mp3";
                string sFileName = sRepairPicPath + "/" + sDateFolder + "/" + fileName;
                string sPhotoName = strPath + "/" + sDateFolder + "/" + fileName;

                // CreateDirectory does nothing if today's folder already exists.
                System.IO.Directory.CreateDirectory(sRepairPicPath + "/" + sDateFolder);   //当天目录
                System.IO.File.WriteAllBytes(sFileName, blobData);
                // The picture row is inserted on the first check that finds the file, and then the
                // loop stops; if all 10000 checks miss, no row is added but the redirect still
                // happens.
                for (int i = 0; i < 10000; i++)
                {
                    if (System.IO.File.Exists(sFileName))
                    {
                        r = repair.RepairPicList_Insert(strRecordId, sRepairLogId, sPhotoName);
                        break;
                    }
                }
                
                Session["RepairRequestId"]= strRecordId;
                string strReUrl = "repair_detail_h5.aspx?id=" + strRecordId;
                Response.Redirect(strReUrl);
            }
        }
        protected void btnReturn_Click(object sender, EventArgs e)
        {
            string strRetUrl = Session["repair_audio_h5_RetURL"].ToString();
            Response.Redirect(strRetUrl);
        }
    }
}
