/*
 * Uploads a repair video for the request held in session and records it. btnUpload_Click writes a
 * video log row and reads back its id. Then, if a file under the size limit with an .mp4 or .mov
 * extension was posted, it saves the file in a per-day folder under the configured picture root,
 * links its relative path to that log id and redirects to the request's detail page.
 */
using System;
using System.Configuration;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.IO;

using WebClassOne;


using System.Drawing.Imaging;

namespace WebVote.MobileVote
{
    public partial class repair_video_h5 : System.Web.UI.Page
    {

        public string sRepairPicPath = ConfigurationSettings.AppSettings["WebVote.repairPicPath"].ToString().Replace("\\\\","\\");
        public AboutRepair repair = new AboutRepair();
        
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request, postbacks included, so a missing Name session value throws
            // here.
            lblInputOper.Text = Session["Name"].ToString().Trim();
            lblInputDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
        }

        protected void btnUpload_Click(object sender, EventArgs e)
        {
            string sMapPath = "../RepairPic";
            
            string sTempUrl = "";
            string sRequestId = Session["RepairRequestId"].ToString().Trim();
            string sInputOper = Session["Name"].ToString().Trim();
            string sRelation = Session["Relation"].ToString().Trim();
            // This type text is written to the log, used to find the log row again and put into
            // the file name.
            string sType = "vedio";
            string sDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string sInputDate = DateTime.Now.ToString("yyyy-MM-dd");

            int nReturn = 0;
            // The log row is written before any file check, so a click with no file, a file that
            // is too large or a rejected extension still leaves a log entry.
            nReturn = repair.RepairLog_Insert(sRequestId, sInputOper, sDate, sRelation, sType, "2");
            string sRepairLogId = repair.Get_RepairLogId(sRequestId, sInputOper, sDate, sType);

            if (FileUpload1.HasFile)
            {
                int fileSize = FileUpload1.PostedFile.ContentLength;
                // Files of 10500000 bytes or more are skipped with no message and no redirect.
                if (fileSize < 10500000)
                {
                    // GetExtension keeps the original case and the check below lowercases only for
                    // comparing, so ".MOV" passes and the saved name ends in ".MOV".
                    string filename = System.Web.HttpUtility.HtmlEncode(FileUpload1.FileName);
                    string endStr = Path.GetExtension(filename);
                    if (endStr.ToLower() != ".mp4" && endStr.ToLower() != ".mov")   //只收mp4、mov视频
                    {
                        Response.Write("<script>alert('只能上传mp4或mov视频');</script>");
                        return;
                    }
                    sTempUrl = sRequestId;
                    // Names look like "<request id>_vedio<yyyyMMddHHmmss><ext>".
                    sTempUrl += "_" + sType + Convert.ToDateTime(DateTime.Now).ToString("yyyyMMddHHmmss") + endStr;
                    string repairPath = sRepairPicPath + "/" + sInputDate + "/" + sTempUrl;
                    string showPath = sMapPath + "/" + sInputDate + "/" + sTempUrl;
                    Directory.CreateDirectory(sRepairPicPath + "/" + sInputDate);   //当天目录
                    // SaveAs writes to the disk path, while showPath is the site-relative path
                    // stored in the database.
                    FileUpload1.SaveAs(repairPath);

                    int i = 0;
                    // Polls File.Exists up to 10000 times without delay; the file row is inserted
                    // only once the file is found.
                    while (i < 10000)
                    {
                        if (File.Exists(repairPath))
                        {
                            // 记录到数据库
                            nReturn = repair.RepairPicList_Insert(sRequestId, sRepairLogId, showPath);
                            break;
                        }
                        i++;
                    }

                    Session["RepairRequestId"] = sRequestId;
                    string str = "repair_detail_h5.aspx?id=" + sRequestId;
                    // The detail page gets the request id both in the query string and in session.
                    Response.Redirect(str);
                }
            }

        }

        protected void btnReturn_Click(object sender, EventArgs e)
        {
            // The return address is whatever value is stored under this key; if the key is
            // missing, ToString throws.
            string RetUrl = Session["repair_vedio_h5_RetURL"].ToString();
            Response.Redirect(RetUrl);
        }
    }
}
