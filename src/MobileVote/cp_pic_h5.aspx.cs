/*
 * Takes a base64 image posted in the img form field and saves it as a JPEG plus a half-size copy
 * under the configured picture folder. It then records the full-size path against the evaluation
 * log held in the session. Page_Load hands the posted string to Base64StringToImage on every
 * request, before anything else. That method reads building, date, operator and log values from
 * the session, bumps a per-session picture counter, and writes the new file name, or an error
 * text, back to the session. PercentImage does the scaling.
 */
#region 
using System;
using System.Drawing;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;
#endregion


namespace WebVote.MobileVote
{
	/// <summary>
	/// cp_pic 的摘要说明。
	/// </summary>
	public class cp_pic_h5 : System.Web.UI.Page
	{
        /// <summary>
        /// Read from the app settings when each page instance is created; doubled backslashes are
        /// collapsed into single ones.
        /// </summary>
        public string sCpPicPath = System.Configuration.ConfigurationSettings.AppSettings["WebVote.EvaluationPicPath"].ToString().Replace(@"\\", @"\");
        public AboutEvaluation evaluation = new AboutEvaluation();
        public AboutVote vote = new AboutVote();
       
            protected System.Web.UI.HtmlControls.HtmlForm Form2;
        protected System.Web.UI.WebControls.Label lblCheckDate;
        protected System.Web.UI.WebControls.Label lblInvestigator;
        protected System.Web.UI.WebControls.Label lblCheckUnit;
        public int AddResult = 0;
        public int result=0;
        public string sCheckOper;
        public string sCheckDate;
        public string sBuilding;
        public string sBuildingCode;
        public string sEvaluationLogId;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            Base64StringToImage(Request.Form["img"]);

           if (!IsPostBack)
            {
                sEvaluationLogId = Session["EvaluationLogId"].ToString();
            }
        }

        private void Base64StringToImage(string inputStr)
        {
            string sTempPicPath ="../EvaluationPic";
            string sPicNewFileName = "";
            sBuilding = Session["Building"].ToString();
            sBuildingCode = Session["BuildingCode"].ToString();

            sCheckDate = Session["CheckDate"].ToString();
            sCheckOper = Session["CheckOper"].ToString();
          
            sEvaluationLogId = Session["EvaluationLogId"].ToString();
            string PicNum;
            // The counter starts at 0 and rises by one on each call, even when no image is posted.
            // This keeps apart names saved within the same second.
            if (Session["PicNum"] == null)
            {
                PicNum = "0";
                Session["PicNum"] = PicNum;
            }
            else
            {
                PicNum = Session["PicNum"].ToString();
                PicNum = (Convert.ToInt16(PicNum) + 1).ToString("f0");
                Session["PicNum"] = PicNum;
            }

               
            if (string.IsNullOrEmpty(inputStr))//图片源不能为空
            {
            }
            else
            {

                 try
                 {
                     sPicNewFileName = sBuildingCode.Trim();

                     // The name is the trimmed building code, then _img, a 14-digit timestamp and
                     // the counter. So code X with counter 3 ends in the timestamp followed by
                     // 3.jpg.
                     sPicNewFileName = sPicNewFileName + "_img" + Convert.ToDateTime(DateTime.Now).ToString("yyyyMMddHHmmss") + PicNum + ".jpg";
                     // The full-size file goes to root/CheckDate/name and the thumbnail to
                     // root/small/CheckDate with .jpg replaced by small.jpg. The database gets the
                     // relative ../EvaluationPic path instead.
                     string newPath = sCpPicPath + "/" + sCheckDate + "/" + sPicNewFileName; //大图 保存路径
                     string Path_Small = sCpPicPath + @"/small" + "/" + sCheckDate + "/" + sPicNewFileName.Replace(".jpg", "small.jpg"); //小图 保存路径

                     string sDbPath = sTempPicPath + "/" + sCheckDate + "/" +sPicNewFileName; //保存数据库的 地址
               

                     // For data:image/jpeg;base64,AAAA the marker sits at index 16, so the data
                     // starts at 23. Without a marker IndexOf gives -1 and the first six
                     // characters are skipped.
                     string sBase64 = inputStr.Substring(inputStr.IndexOf("base64,") + 7);//将‘，’前面的多余字符串删掉

                     // Trim strips NUL characters from both ends before decoding. Text that is not
                     // base64 throws and lands in the catch below.
                     byte[] arr = Convert.FromBase64String(sBase64.Trim(new char[1]));//将纯净资源Base64转换成等效的8位无符号整形数组
                     using (MemoryStream ms = new MemoryStream(arr))
                     {
                         Bitmap map = new Bitmap(ms);
                         Bitmap bt = new Bitmap(map, map.Width, map.Height);//大图 图片大小
                         Graphics gra = Graphics.FromImage(bt);
                         gra.DrawImage(map, 0, 0);
                         gra.Dispose();
                         bt.Save(newPath, System.Drawing.Imaging.ImageFormat.Jpeg);//将Bitmap以Jpeg格式保存在服务器
                         Bitmap myThumbnail = PercentImage(bt, 0.5);
                         myThumbnail.Save(Path_Small, System.Drawing.Imaging.ImageFormat.Jpeg);//小图 图片大小
                         myThumbnail.Dispose();

                         bt.Dispose();
                         ms.Close();

                         //避免没有保存成功就写数据库的问题
                         for (int i = 0; i < 10000; i++)
                         {
                             // The insert runs only once the saved file is seen, checked up to
                             // 10000 times with no delay. If the file never appears, nothing is
                             // recorded and AddResult stays 0.
                             if (File.Exists(newPath))
                             {
                                 AddResult = evaluation.EvaluationPicList_Insert(sEvaluationLogId, "0", "0", sDbPath);
                                 break;
                             }
                         }
                     }


                 }
                 catch (Exception ex)
                 {
                     // On failure the session receives the exception message instead of a file
                     // name.
                     sPicNewFileName = string.Format("因{0},无法保存", ex.Message);
                 }
                 Session["tTempPicURL"] = sPicNewFileName;

            }
        }

        /// 图片压缩
        /// <param name="srcImage">图片对象。</param>
        /// <param name="percent">压缩比例。</param>
        /// <returns>图片对象。</returns>
        public static Bitmap PercentImage(System.Drawing.Image srcImage, double percent)
        {
            // Math.Round rounds halves to even. At 0.5 a 301-pixel side becomes 150, and an 800 by
            // 600 image becomes 400 by 300.
            int height = int.Parse(Math.Round(srcImage.Height * percent).ToString());
            int width = int.Parse(Math.Round(srcImage.Width * percent).ToString());
            try
            {
                Bitmap bit = new Bitmap(width, height);
                Graphics g = Graphics.FromImage(bit);
                //设置插值法  
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
                g.DrawImage(srcImage, new Rectangle(0, 0, width, height), new Rectangle(0, 0, srcImage.Width, srcImage.Height), GraphicsUnit.Pixel);
                g.Dispose();
                return bit;
            }
            catch (Exception ex)
            {
                // A null return makes the caller's Save throw. That call then ends in its catch
                // after the full-size file is already written.
                return null;
            }
        }
    }
}
