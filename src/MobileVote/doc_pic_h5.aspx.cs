/*
 * Receives a photo for a document as a base64 data URL posted in the img form field. It saves the
 * photo as a JPEG plus a half-size copy under folders named for today's date, and records the
 * picture against the session's DocId. Page_Load runs the save on every request, before the
 * first-load labels are filled. Base64StringToImage leaves either the saved file name or an error
 * text in the tTempPicURL session value, and PercentImage does the scaling.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.IO;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.Configuration;
using System.Threading;
namespace WebVote.MobileVote
{
	/// <summary>
	/// doc_pic_h5 的摘要说明。
	/// </summary>
	public class doc_pic_h5 : System.Web.UI.Page
	{
		public string sDocPicPath=System.Configuration.ConfigurationSettings.AppSettings["WebVote.docPicPath"].ToString().Replace(@"\\",@"\");

        protected System.Web.UI.WebControls.Label lblFileName;
        protected System.Web.UI.HtmlControls.HtmlForm Form2;
        protected System.Web.UI.WebControls.Label lblDocId;
        protected System.Web.UI.WebControls.Label lblInputDate;
        protected System.Web.UI.WebControls.Label lblInputOper;

        public WebClassOne.AboutVote vote = new WebClassOne.AboutVote();
	
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面

			Base64StringToImage(Request.Form["img"]);
			if(!IsPostBack)
			{
				this.lblFileName.Text = Session["FileName"].ToString().Trim();
				this.lblDocId.Text = Session["DocId"].ToString().Trim();
				this.lblInputOper.Text = Session["Name"].ToString().Trim();
				this.lblInputDate.Text = System.DateTime.Now.ToString("yyyy-MM-dd");
			}
		}
		private void Base64StringToImage(string inputStr)
		{
			string DocPicUrlPath="../DocPic";
			string sFileName="";
			string sDocId = Session["DocId"].ToString().Trim(),sInputOper=Session["Name"].ToString().Trim();
			string sInputDateTime=System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
			string sInputDateFormat=System.DateTime.Now.ToString("yyyy-MM-dd");
			int nInput=0;
			// An absent or empty img field returns here, so plain page loads save nothing, but the
			// DocId and Name session values above are read first and must exist.
			if (string.IsNullOrEmpty(inputStr)) return;
			try
			{
				sFileName=Path.GetFileName(sDocId);//文件留在图片目录内
				// For a DocId of D01 the name becomes D01_img, then the 14-digit yyyyMMddHHmmss
				// stamp, then .jpg. The small copy replaces .jpg with small.jpg.
				sFileName = sFileName + "_img" + Convert.ToDateTime(DateTime.Now).ToString("yyyyMMddHHmmss")+".jpg";
				// The dated folders are not created here; if one does not exist, Save fails and
				// the catch below turns the error into the text stored in session.
				String dir_one = this.sDocPicPath + "/" + sInputDateFormat + "/" + sFileName;//使用本地临时文件建立图片并保存
                String dir_small = this.sDocPicPath + "/small/" + sInputDateFormat + "/" + sFileName.Replace(".jpg",@"small.jpg");//使用本地临时文件建立图片并保存

                //服务器端相对根目录
				String GetfilePath = DocPicUrlPath + @"\" + sInputDateFormat + @"\" + sFileName;
				//将Base64String转换为byte[]	
				byte[] arr = Convert.FromBase64String(inputStr.Substring(inputStr.IndexOf("base64,") + 7).Trim('\0'));	
               
				// The bytes come from the text after the "base64," marker, so for
				// data:image/png;base64,AAAA decoding starts at the first A.
				using (MemoryStream ms = new MemoryStream(arr))
				{	
					Bitmap bmp = new Bitmap(ms); 
                    // Drawing into a second bitmap gives an image that no longer depends on the
                    // memory stream, and saving it as JPEG converts whatever format was posted.
                    Bitmap bmp_all = new Bitmap(bmp, bmp.Width, bmp.Height);
					Graphics draw2 = Graphics.FromImage(bmp_all);
					draw2.DrawImage(bmp, 0, 0);
					draw2.Dispose();
                    bmp_all.Save(dir_one, System.Drawing.Imaging.ImageFormat.Jpeg);
                    // If PercentImage fails it returns null, and the Save on the next line then
                    // throws into the catch, after the full-size file has already been written.
                    System.Drawing.Bitmap bmp_small = PercentImage(bmp_all, 0.50);
                    bmp_small.Save(dir_small, System.Drawing.Imaging.ImageFormat.Jpeg);
                    bmp_small.Dispose();
                    bmp_all.Dispose();

					ms.Close();
					//为确保上传成功，进行循环，直到确认已上传到服务器后方结束循环，继续工作
					for (int k=0;k<50000;k++)
					{
						// The loop calls File.Exists up to 50000 times and inserts the database
						// row once the file is seen; if it never is, no row is added and nInput
						// stays 0. The row stores GetfilePath, which is relative to ../DocPic, not
						// the disk path.
						if (File.Exists(dir_one))
						{
							nInput = vote.DocPicList_Insert(sDocId, GetfilePath, sInputDateTime, sInputOper);
							break;
						}
					}
					System.Threading.Thread.Sleep(1000);
                    Session["DocId"] =sDocId;
                    
				}

			}
			catch (Exception ex) { sFileName = string.Format("因{0},无法保存", ex.Message); }

			// The value holds the new file name on success or the error text on failure, so a
			// reader of tTempPicURL has to tell the two apart.
			Session["tTempPicURL"] = sFileName;
	   }

        public static System.Drawing.Bitmap PercentImage(System.Drawing.Image srcImage, double percent)
        {
            // Sizes use Math.Round's default round-half-to-even rule: a 601 by 801 image at 0.50
            // gives 300.5 and 400.5, which become 300 and 400.
            int srcImgHeight = int.Parse(System.Math.Round((srcImage.Height * percent)).ToString());
            int srcImgWidth = int.Parse(System.Math.Round((srcImage.Width * percent)).ToString());
          
            try
            {
                //模板画布
                System.Drawing.Bitmap roomImg = new Bitmap(srcImgWidth, srcImgHeight);
                System.Drawing.Graphics roomGraphics = System.Drawing.Graphics.FromImage(roomImg);
                roomGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
                // The whole source rectangle is drawn into the smaller destination rectangle, and
                // that is what scales the image.
                roomGraphics.DrawImage(srcImage, new System.Drawing.Rectangle(0, 0, (srcImgWidth), (srcImgHeight))
                  , new System.Drawing.Rectangle(0, 0, srcImage.Width, srcImage.Height), System.Drawing.GraphicsUnit.Pixel);

                roomGraphics.Dispose();

                return roomImg;
            }
            catch (Exception)
            {
                // Any failure returns null instead of throwing, for example the zero width that a
                // 1-pixel-wide image rounds to.
                return null;
            }
        }
	}
}
