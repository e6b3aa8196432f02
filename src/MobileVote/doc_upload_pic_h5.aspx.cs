/*
 * Takes a base64 image posted in form field "img" and saves it as a JPEG under a dated folder of
 * the docPicPath setting. It then copies the file into a per-building folder under the docPath
 * setting and records it with vote.DocList_Insert, using session building and user values.
 * Page_Load starts this on every request, before any other work. The public properties only wrap
 * private fields and are not read by the upload path. PercentImage is a separate static helper
 * that scales an image by a factor.
 */
using System;
using System.Drawing;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

using System.IO;

namespace WebVote.MobileVote
{
	public class doc_upload_pic_h5 : System.Web.UI.Page
	{
		/// <summary>
		/// Each doubled backslash becomes a single one. The value is read when the page object is
		/// built, so a missing setting throws NullReferenceException there.
		/// </summary>
		public String sDocPicPath = System.Configuration.ConfigurationSettings.AppSettings["WebVote.docPicPath"].ToString().Replace(@"\\",@"\");
		#region 私有变量
        public WebClassOne.AboutVote vote = new WebClassOne.AboutVote();
        private HttpPostedFile postedFile = null;
        private HttpPostedFile myFile = null;
        private string savePath = "userfile";
        private string extensionLim = "";
        private int fileLengthLim =0;
        private string filePath = "";
        private string fileSaveMethod = "R";
        private string message = "";
        private bool haveLoad = false; 
		#endregion

		protected System.Web.UI.HtmlControls.HtmlForm Form2;
		protected System.Web.UI.WebControls.Label lblFileName;
		protected System.Web.UI.WebControls.Label lblDocId;
		protected System.Web.UI.WebControls.Label lblInputDate;
		protected System.Web.UI.WebControls.Label lblInputOper;

        #region 公共属性
        public HttpPostedFile MyFile // 要上传的文件
        {
            get
            {
                return myFile;
            }
            set
            {
                myFile = value;
            }

        }
        public String SavePath // 服务器指定保存的文件夹
        {
            get
            {
                return savePath;
            }
            set
            {
                savePath = value;
            }
        }
        public String ExtensionLim //要保存文件的扩展名
        {
            get
            {
                return extensionLim;
            }
            set
            {
                extensionLim = value;
            }
        }
        public int FileLengthLim // 上传文件的最大长度
        {
            get
            {
                return fileLengthLim;
            }
            set
            {
                fileLengthLim = value;
            }
        }
        public String FilePath // 上传后文件的全物理路径
        {
            get
            {
                return filePath;
            }
            set
            {
                filePath = value;
            }
        }
        public String FileSaveMethod // 文件保存方式R随机  N是指定的文件名
        {
            get
            {
                return fileSaveMethod;
            }
            set
            {
                fileSaveMethod = value;
            }
        }
        public String Message // 对于本次文件上传的状态信息
        {
            get
            {
                return message;
            }
        }
        public bool HaveLoad // 是否已经上传过,如果已经上传过了,put中就不做任何操作
        {
            get
            {
                return haveLoad;
            }
            set
            {
                haveLoad = value;
            }
        }
        #endregion




		protected void Page_Load(object sender, System.EventArgs e)
		{
            // Runs on every request. On a plain first load Request.Form["img"] is null, so
            // decoding is skipped, but the session reads and folder creation still happen.
            Base64StringToImage(Request.Form["img"]);
         
			if (!IsPostBack)
			{
				lblInputOper.Text = Session["Name"].ToString().Trim();
				lblInputDate.Text = DateTime.Now.ToString("yyyy-MM-dd");
			}
		}


        private void Base64StringToImage(string inputStr)
        {
            String sBuildingCode = Session["BuildingCode"].ToString(); ;
            String sBuilding = Session["Building"].ToString(); ;
            String doc_name = "";
            String sPatrolClass = "最新信息";
            String sDisp = "-1";
            // The initial value assigned above is always replaced here.
            sPatrolClass = vote.Get_Building_Class(sBuildingCode);
            // sDisp is fixed at "-1", so the default branch runs and the value stays "-1".
            switch (sDisp)//把传进来的数字转换成对应的状态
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
            string sUsed = "2";//默认是否启用为否
            // sUsed starts as "2", so this always turns it into "0".
            switch (sUsed)//把传进来的数字转换成对应的启动状态
            {
                case "1":
                    sUsed = "-1";
                    break;
                case "2":
                    sUsed = "0";
                    break;
                default:
                    break;
            }
            string sManager = "-1";
            string sInputDate = Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd");
            string sBeginDate = Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd");
            string sEndDate = Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd");
            string sInputOper = Session["Name"].ToString();
            string sInputDateTime = Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd");




			string path = "";
			string extension = ".jpg";
			
			// The per-building folder is created even when no image was posted.
			path = System.Configuration.ConfigurationSettings.AppSettings["WebVote.docPath"] + sBuilding + "/";
			String FileName = "";

			if (!Directory.Exists(path))
			{
				Directory.CreateDirectory(path);
			}

			//上传图片保存到文件
			if (!string.IsNullOrEmpty(inputStr))
			{
				try
				{
					FileName = "Doc" ;
					// The timestamp has one-second resolution, so two uploads in the same second
					// get the same name, and the copy below overwrites the earlier file.
					FileName = FileName + "_img" + Convert.ToDateTime(System.DateTime.Now).ToString("yyyyMMddHHmmss") + extension;
	                // Gives the stored document name, "Doc_img" followed by the 14-digit stamp,
	                // without ".jpg".
	                doc_name = FileName.Replace(extension, "");
					string result_path = path + FileName;
					String sDate;
					sDate = System.DateTime.Now.ToString("yyyy-MM-dd");
					Directory.CreateDirectory(sDocPicPath + "/" + sDate);
					string resPath = sDocPicPath+"/" + sDate+ "/" +FileName;
					// Keeps the text after "base64,", so "data:image/png;base64,iVBOR" becomes
					// "iVBOR". If the marker is absent, IndexOf returns -1 and the first six
					// characters are dropped.
					var base64 = inputStr.Substring(inputStr.IndexOf("base64,") + 7);
					//将字符串转为二进制格式
					byte[] bytes = Convert.FromBase64String(base64.Trim('\0'));
					MemoryStream memStream = new MemoryStream(bytes);
					try
					{
						System.Drawing.Bitmap bitmap = new System.Drawing.Bitmap(memStream);
						// Redrawing into a new bitmap of the same size lets the image be saved as
						// JPEG whatever format was posted.
						System.Drawing.Bitmap newBitmap = new System.Drawing.Bitmap(bitmap, bitmap.Width, bitmap.Height);
						System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(newBitmap);
						g.DrawImage(bitmap, 0, 0);
						g.Dispose();
						newBitmap.Save(resPath, System.Drawing.Imaging.ImageFormat.Jpeg);
						newBitmap.Dispose();
						memStream.Close();
						// Polls up to 50000 times. On the first check that finds the file, it
						// copies it into the building folder (overwriting) and inserts one record,
						// then leaves the loop. If the file is never found, nothing is copied or
						// recorded.
						for (int i = 0; i < 50000; i++)
						{
							if (File.Exists(resPath))
							{
								File.Copy(resPath, result_path, true);
								int iReturn;
	                            iReturn = vote.DocList_Insert(doc_name, result_path, sPatrolClass, sDisp, sUsed,
	                                                   sInputDate, sBeginDate, sEndDate, sBuildingCode,
	                                                   sBuilding, sManager, sInputOper, sInputDateTime);
								break;
							}

						}

						System.Threading.Thread.Sleep(1000);
					}
					finally
					{
						// Runs even if the Bitmap constructor throws on bad image data. Disposing
						// a stream that was already closed has no further effect.
						if (memStream != null) memStream.Dispose();
					}
				}
				catch (Exception e)
				{
					// The error is not rethrown; its text is kept in message and exposed through
					// the Message property.
					message = string.Format("因{0},无法保存", e.Message);
				}
			}
		}

        /// <summary>
        /// 按百分比缩放图片
        /// </summary>
        public static Bitmap PercentImage(System.Drawing.Image srcImage, double percent)
        {
            //缩略图宽、高
            int newImageHeight = int.Parse(System.Math.Round(srcImage.Height * percent).ToString());
            // Math.Round rounds halves to even: a 5-pixel side at 0.5 gives 2.5, which becomes 2,
            // while 800x600 at 0.5 gives 400x300. These lines run before the try, so their
            // exceptions reach the caller.
            int newImageWidth = int.Parse(System.Math.Round(srcImage.Width * percent).ToString());
            try
            {
                //画板
                Bitmap pic = new Bitmap(newImageWidth, newImageHeight);
                Graphics ghs = Graphics.FromImage(pic);
                ghs.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
                // Stretches the whole source rectangle onto the full new size, in pixels.
                ghs.DrawImage(srcImage, new Rectangle(0, 0, newImageWidth, newImageHeight), new Rectangle(0, 0, srcImage.Width, srcImage.Height), GraphicsUnit.Pixel);
                //释放资源
                ghs.Dispose();
                return pic;
            }
            catch (Exception)
            {
                // For example, a percent of 0 gives a zero size, the Bitmap constructor throws
                // ArgumentException, and null is returned, so callers must check for null.
                return null;
            }
        }
	}
}
