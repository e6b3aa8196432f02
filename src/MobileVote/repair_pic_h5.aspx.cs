/*
 * Receives a photo posted as a base64 data string in the img form field and saves it as a
 * full-size and a half-size JPEG, in per-day folders under the configured picture root. It records
 * the photo against the repair request held in session. Base64StringToImage first inserts a
 * picture log row and reads back its id, then writes the files, then links the stored relative
 * path to that log id. The outcome is left in Session tTempPicURL: the file name on success or an
 * error text on failure.
 */
using System;
using System.Configuration;
using System.Drawing;
using System.Threading;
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
    public partial class repair_pic_h5 : System.Web.UI.Page
    {

        /// <summary>
        /// Each pair of backslashes in the configured value is reduced to a single backslash.
        /// </summary>
        public string sRepairPicPath = ConfigurationSettings.AppSettings["WebVote.repairPicPath"].ToString().Replace("\\\\","\\");
        public AboutRepair repair = new AboutRepair();
        
        protected void Page_Load(object sender, EventArgs e)
        {
            // Runs on every request before the postback check; when no img field is posted the
            // method returns without saving anything.
            Base64StringToImage(Request.Form["img"]);
            if (!IsPostBack)
            {
                lblInputOper.Text = Session["Name"].ToString().Trim();
                lblInputDate.Text = DateTime.Now.ToString("yyyy-MM-dd");

            }
        }

        private void Base64StringToImage(string inputStr)
        {
            string mapPath = "../RepairPic";

            string tMapPath = "";
            // These session values are read before the empty-input check, so RepairRequestId, Name
            // and Relation must be in the session even when nothing is posted.
            string sRequestId = Session["RepairRequestId"].ToString().Trim();
            string sInputOper = Session["Name"].ToString().Trim();
            string sRelation = Session["Relation"].ToString().Trim();
            string sType = "Picture";
            // sDate, with seconds, is used both to insert the log row and to find that same row
            // again.
            string sDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            string sInputDate = DateTime.Now.ToString("yyyy-MM-dd");

            int nReturn = 0;


            if (string.IsNullOrEmpty(inputStr))
            {
                return;
            }
            try
            {
                // The log row is written before the image is decoded, so a bad image still leaves
                // a log entry.
                nReturn = repair.RepairLog_Insert(sRequestId, sInputOper, sDate, sRelation, sType, "1");
                string sRepairLogId= repair.Get_RepairLogId(sRequestId, sInputOper, sDate, sType);

                tMapPath = sRequestId;
                // Names look like "<request id>_img<yyyyMMddHHmmss>.jpg", so two uploads for one
                // request in the same second get the same name.
                tMapPath += "_img" + Convert.ToDateTime(DateTime.Now).ToString("yyyyMMddHHmmss") + ".jpg";

                string repairPath = sRepairPicPath +"/"+ sInputDate +"/" + tMapPath;
                // The small copy goes into a "small" subfolder, with "small" added before the
                // extension, as in "<request id>_img<time>small.jpg".
                string repairPath_small =sRepairPicPath+ "/small/"+ sInputDate + "/" + tMapPath.Replace(".jpg", "small.jpg");
                // showPath is the site-relative path stored in the database, not the disk path.
                string showPath = mapPath + "/"+ sInputDate +"/" + tMapPath;

                // CreateDirectory does nothing when the folder already exists.
                Directory.CreateDirectory(sRepairPicPath + "/" + sInputDate);   //当天目录
                Directory.CreateDirectory(sRepairPicPath + "/small/" + sInputDate);
                // Takes everything after "base64,", so "data:image/jpeg;base64,AAAA" yields
                // "AAAA"; if the marker is absent, IndexOf gives -1 and the cut starts at index 6.
                string sTemp = inputStr.Substring(inputStr.IndexOf("base64,") + 7);
               
                // NUL characters at either end are stripped before decoding; invalid base64 throws
                // into the catch.
                byte[] bt = Convert.FromBase64String(sTemp.Trim(new char[] { '\0' }));
                using (MemoryStream ms = new MemoryStream(bt))
                {
                    #region 生成图片
                    Bitmap bp = null;
                    Bitmap bp1;
                    Graphics graphic;

                    Bitmap bp2;

                    bp = new Bitmap(ms);

                    // Redraws the decoded image onto a new bitmap of the same size, and that copy
                    // is what gets saved as JPEG.
                    bp1 = new Bitmap(bp, bp.Width, bp.Height);
                    graphic = Graphics.FromImage(bp1);
                    graphic.DrawImage(bp, 0, 0);
                                      
                    graphic.Dispose();
                    bp1.Save(repairPath, ImageFormat.Jpeg);
                    //小图
                    bp2 = PercentImage(bp1, 0.5);
                    // A null from PercentImage makes this Save throw into the catch below, after
                    // the full-size file is already on disk.
                    bp2.Save(repairPath_small, ImageFormat.Jpeg);
                    bp2.Dispose();

                    bp1.Dispose();
                    ms.Close();                                    
                #endregion


                    int i = 0;
                    // Polls File.Exists up to 50000 times with no delay. The picture row is
                    // inserted only once the file is seen; otherwise nothing is recorded.
                    while (i < 50000)
                    {
                        if (File.Exists(repairPath))
                        {
                            // 记录到数据库
                            nReturn = repair.RepairPicList_Insert(sRequestId,sRepairLogId,showPath);                                                       
                            break;
                        }
                        
                        i++;    
                    }

                    // Blocks the request thread for one second before finishing.
                    Thread.Sleep(1000);
                    Session["RepairRequestId"] = sRequestId;
                }
            }
            catch (Exception ex)
            {
                // On any failure the session gets this error message instead of a file name.
                tMapPath = string.Format("因{0},无法保存", ex.Message);
            }
            Session["tTempPicURL"] = tMapPath;
        }

        /// <summary>
        /// Scales an image by the given factor, and returns null if the bitmap cannot be created or
        /// drawn.
        /// </summary>
        public static Bitmap PercentImage(System.Drawing.Image srcImage, double percent)
        {
            // Math.Round uses banker's rounding, so at 0.5 a 1001×601 image becomes 500×300.
            int newHeight = int.Parse(Math.Round(srcImage.Height * percent).ToString());
            int newWidth = int.Parse(Math.Round(srcImage.Width * percent).ToString());

            try
            {
                Bitmap bitmap = new Bitmap(newWidth, newHeight);
                Graphics g = Graphics.FromImage(bitmap);

                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
                g.DrawImage(srcImage, new Rectangle(0, 0, newWidth, newHeight),
                    new Rectangle(0, 0, srcImage.Width, srcImage.Height), GraphicsUnit.Pixel);
                g.Dispose();

                return bitmap;
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
