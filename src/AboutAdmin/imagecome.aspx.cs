/*
 * Makes a four-digit numeric check code, keeps it in session under "CheckNum" so another page can
 * compare it, and sends it back as a GIF of dark-red bold digits on a white 40 by 15 bitmap.
 * MakePassword picks each character separately from a cryptographic random source. Page_Load
 * stores the code before it writes the image, because the request ends once the bytes are sent.
 */
using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.IO;
using System.Security.Cryptography;
namespace WebVote.AboutAdmin
{
	/// <summary>
	/// imagecome 的摘要说明。
	/// </summary>
	public class imagecome : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm Form1;

		//生成密码
		public static  string MakePassword(string passchars,int  pwdlen)
		{
			
			string pass="";
			int r;
			byte[] buffer=new byte[4];
			using(RNGCryptoServiceProvider random=new RNGCryptoServiceProvider())
			{
				for(int i=0;i<pwdlen;i++)
				{
					random.GetBytes(buffer);
					// Four random bytes become an unsigned value, which is reduced modulo the
					// alphabet length. With the ten digits, the value 4294967295 gives index 5, so
					// '5' is appended.
					r=(int)(BitConverter.ToUInt32(buffer,0)%(uint)passchars.Length);
					pass+=passchars[r];
				}
			}
			return pass;
		}
		protected void Page_Load(object sender, System.EventArgs e)
		{
			// 在此处放置用户代码以初始化页面
				
		//——————————定义随机字符集——————————————
		//定义随机字符——————————————
	string   passchars="0123456789";
     //随机函数生成
			string pass=MakePassword(passchars,4);
			//放入Session
			Session["CheckNum"]=pass.ToString();
			//取得Checknum
			string checknumber=pass.ToString();
			//—————————开始生成验证码图片—————————————

		
			//字体样式
			string fontstyle="宋体";
			//字体大小
			int fontSize=11;
			//先设定图片的宽度和高度
			int   imgwidth=10*checknumber.Length;            //图片的宽度（x轴方向的误差值）

			//定义一个图片的高度变量
			int imgheight=15;
			//先定义一些颜色
			Color bgcolor=Color.White;
			Color numcolor=Color.DarkRed;


			Font   f   =   new   Font(fontstyle,fontSize,FontStyle.Bold);
			Bitmap   bmp   =   new Bitmap(imgwidth, imgheight, PixelFormat.Format32bppArgb);              
			Graphics   g   =   Graphics.FromImage(bmp);
			Rectangle   rect   =   new   Rectangle(0,   0,   imgwidth,   imgheight);
			g.FillRectangle(new SolidBrush(bgcolor),   rect);
		
			g.DrawString(   "" +checknumber+"",   f,   new   SolidBrush(numcolor),   2,   2);
			//将画好的图片输出到内存
			MemoryStream ms=new MemoryStream();
			// The bitmap is encoded into memory before the Graphics and Bitmap are disposed,
			// because it cannot be saved after Dispose.
			bmp.Save(ms, ImageFormat.Gif);
			g.Dispose();

			
			bmp.Dispose();
		//关闭图片
			Response.ClearContent();
			Response.ContentType="image/GIF";
			Response.BinaryWrite(ms.ToArray());
			// Response.End stops page processing, so no page markup follows the GIF bytes.
			Response.End();

		//结束输出
		}

	#region Web 窗体设计器生成的代码
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// 设计器支持所需的方法 - 不要使用代码编辯器修改
		/// 此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{    

		}
		#endregion
	}
}
