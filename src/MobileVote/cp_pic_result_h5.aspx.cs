/*
 * Receives a picture posted as a base64 data URL in the form field img and saves it as a full-size
 * JPEG plus a half-size copy under the configured picture folder. It then records the picture
 * against an inspection record. The record id comes from the query string or, failing that, from
 * session, and is written back to session so later requests keep it. Base64StringToImage runs at
 * the start of every request, before Page_Load fills its labels, and advances a per-session
 * counter used in file names.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;
using System.Data.OleDb;
using System.IO;

namespace WebVote.MobileVote
{
	/// <summary>
	/// cp_pic_result_h5 的摘要说明。
	/// </summary>
	public class cp_pic_result_h5 : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form2;
		protected System.Web.UI.WebControls.Label lblCheckDate;
		protected System.Web.UI.WebControls.Label lblCheckOper;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.WebControls.Label lblOptionName;
		protected System.Web.UI.WebControls.Button btnReturn;
		public int AddResult=0;
		public int result=0;
		public string sCheckOper     = "";    /*巡检员*/
		public string sCheckDate     = "";    /*巡检日期*/
		public string sBuilding      = "";    /*楼宇名称*/
		public string sBuildingCode  = "";    /*楼宇代码*/
		
		public string sEvaluationLogId     = "";    /*每次巡检编码*/
		public string sEvaluationRecordId     = "";    /*每次巡检问题编码*/

		public  AboutEvaluation   evaluation   = new  AboutEvaluation();
        public AboutVote vote = new AboutVote();
		/// <summary>
		/// The configured folder has doubled backslashes collapsed to single ones before it is used
		/// as the physical save root.
		/// </summary>
		public string sCpPicPath  = System.Configuration.ConfigurationSettings.AppSettings["WebVote.EvaluationPicPath"].ToString().Replace(@"\\",@"\");	//z照片路径 

		protected void Page_Load(object sender, System.EventArgs e)
		{
            // This runs on every request, postbacks included, so sCheckOper is set before the
            // first-load branch below copies it into lblCheckOper.
            Base64StringToImage(Request.Form["img"]);

			if (!IsPostBack)
			{
				sCheckDate    = Session["CheckDate"].ToString();         //巡检日期
				sBuilding     = Session["Building"].ToString();          //楼宇名称
				sBuildingCode = Session["BuildingCode"].ToString();      //楼宇代码
				
				lblCheckDate.Text  = sCheckDate;
				lblBuilding.Text   = sBuilding;
				lblCheckOper.Text  = sCheckOper;
			}

		}

		private void Base64StringToImage(string inputStr)   //照片保存JPG，
		{
			bool isOK;
			string LittlePic="../EvaluationPic";
			string FileName="";

			sBuilding     = Session["Building"].ToString();  
			sBuildingCode = Session["BuildingCode"].ToString();
			sCheckDate    = Session["CheckDate"].ToString();

            sCheckOper = Session["CheckOper"].ToString();

			sEvaluationRecordId = Convert.ToString(Request.QueryString["id"]);     //巡检编号
            // Request.QueryString yields null when id is absent, and the previous id from session
            // is reused. That session key must then exist.
            if (sEvaluationRecordId == null) sEvaluationRecordId = Session["EvaluationRecordId"].ToString();
            Session["EvaluationRecordId"] = sEvaluationRecordId;

			sEvaluationLogId = evaluation.Get_EvaluationRecord_EvaluationLogId(sEvaluationRecordId);

			lblOptionName.Text =evaluation.Get_EvaluationRecord_OptionName(sEvaluationRecordId);

			string sPicNum;
			if (Session["PicNum"]==null)
			{
				sPicNum="0";
				Session["PicNum"]=sPicNum;
			}
			else
			{
				sPicNum=Session["PicNum"].ToString();
				// The counter starts at "0" and rises by one per request, with or without an
				// image: "0", "1", "2". Convert.ToInt16 limits it to 32767; beyond that the
				// conversion throws.
				sPicNum=(Convert.ToInt16(sPicNum)+1).ToString("f0");
				Session["PicNum"]=sPicNum;
			}
			
		
			if ((string.IsNullOrEmpty(inputStr))) 
			{
			}
			else
			{  
				try
				{
					FileName=sBuildingCode.Trim();
					// For building code B01 and counter 3, the name is B01_img followed by the
					// 14-digit timestamp and then 3.jpg.
					FileName=FileName  +  "_img"+ Convert.ToDateTime(System.DateTime.Now).ToString("yyyyMMddHHmmss") +sPicNum+".jpg";
					string FilePath_Name;
					string FilePath_Name_small;
					string FilePath_Name_Db;					
					FilePath_Name= sCpPicPath +"/"+ sCheckDate +"/"+ FileName;
					FilePath_Name_small= sCpPicPath +"/small/"+ sCheckDate +"/"+ FileName.Replace(".jpg","small.jpg");
					// The database stores this relative web path, while the two physical paths
					// above are used only for writing files.
					FilePath_Name_Db=LittlePic+"/"+ sCheckDate +"/"+FileName;
					
					//把base64编码(没有base64头：去掉前缀data:image/jpeg;base64,)还原成图片

					string inputStr_new = inputStr.Substring(inputStr.IndexOf("base64,")+7);
                    // Everything up to and including "base64," is cut off and trailing NUL
                    // characters are trimmed before decoding. If the marker is absent, IndexOf
                    // returns -1 and only the first six characters are dropped.
                    byte[] arr = Convert.FromBase64String(inputStr_new.Trim(new Char[] { '\0' }));    // arr 指定数组base64保存

					using (MemoryStream ms = new MemoryStream(arr))
					{
						Bitmap bmp = new Bitmap(ms);
						// Copying into a new bitmap gives an image that does not depend on the
						// memory stream, which GDI+ otherwise requires to stay open.
						System.Drawing.Bitmap bmpBig=new System.Drawing.Bitmap(bmp,bmp.Width,bmp.Height);
						System.Drawing.Graphics graphics=System.Drawing.Graphics.FromImage(bmpBig);
						graphics.DrawImage(bmp,0,0);
						graphics.Dispose();

						bmpBig.Save(FilePath_Name,System.Drawing.Imaging.ImageFormat.Jpeg);

						// PercentImage returns null on failure. The following Save then throws,
						// and the catch below records the message.
						System.Drawing.Image imgNew = PercentImage(bmpBig,0.5);
						imgNew.Save(FilePath_Name_small, System.Drawing.Imaging.ImageFormat.Jpeg);
						imgNew.Dispose();
			
						bmpBig.Dispose();
						ms.Close();

						// The loop checks up to 10000 times for the full-size file and inserts one
						// picture row as soon as it exists. If it never appears, no row is
						// inserted.
						for (int i = 0; i < 10000; i++)
						{
							isOK = System.IO.File.Exists(FilePath_Name );
							if (isOK)  
							{ 
								AddResult=evaluation.EvaluationPicList_Insert(sEvaluationLogId,sEvaluationRecordId,"0",FilePath_Name_Db);
						
								break;
							}
						}
					}
				}
				catch(Exception ex)   
				{
					FileName = string.Format("因{0},无法保存",ex.Message);	
				}						//照片保存JPG，
				// On success this holds the file name; after an exception it holds the failure
				// message. An empty input leaves it unchanged.
				Session["tTempPicURL"] = FileName;
			}
		}
		   
		public static System.Drawing.Bitmap PercentImage(System.Drawing.Image srcImage, double percent)
		{
			// Math.Round rounds halves to even, so a width of 1001 at 0.5 gives 500.5, which
			// becomes 500.
			int dstHeight = int.Parse(Math.Round((srcImage.Height * percent)).ToString());
			int dstWidth = int.Parse(Math.Round((srcImage.Width * percent)).ToString());
			try
			{
				//生成画布,改变画布的大小
				System.Drawing.Bitmap dstBitmap = new System.Drawing.Bitmap(dstWidth, dstHeight);
				//生成画板
				System.Drawing.Graphics dstGraphics = System.Drawing.Graphics.FromImage(dstBitmap);
				//插值运算为默认模式
				dstGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.Default;
				//将原始的位图拉伸为生成的指定的大小
				dstGraphics.DrawImage(srcImage, new Rectangle(0, 0, dstWidth, dstHeight), new Rectangle(0, 0, srcImage.Width, srcImage.Height), GraphicsUnit.Pixel);
				//释放位图锁定的资源
				dstGraphics.Dispose();
				return dstBitmap;
			}
			catch (Exception)
			{

				return null;
			}

		}

		

		protected void btnNext_Click(object sender, System.EventArgs e)
		{
		}


		protected void btnReturn_Click(object sender, System.EventArgs e)
		{
			string sURL=Session["cp_pic_result_h5_RetURL"].ToString();
			Response.Redirect(sURL);

		}

	}
}
