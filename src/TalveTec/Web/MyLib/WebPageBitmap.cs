/*
 * Renders a web page off screen into a bitmap. The constructor sizes a WinForms WebBrowser to the
 * capture size. GetIt navigates and pumps messages until the document is complete, and DrawBitmap
 * captures the browser and scales the result to the requested size. Call them in that order;
 * DrawBitmap disposes the browser, so each instance yields one image.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Windows.Forms;
using System.Drawing;

namespace TalveTec.Web.MyLib
{
    class WebPageBitmap
    {
        private WebBrowser MyBrowser;
        private string URL;
        private int Height;
        private int Width;

        public WebPageBitmap(string url, int width, int height)
        {
            Height = height;
            Width = width;

            URL = url;
            MyBrowser = new WebBrowser();
            // Scroll bars are turned off, so the capture holds only page content at Width by
            // Height.
            MyBrowser.ScrollBarsEnabled = false;
            MyBrowser.Size = new Size(Width, Height);
        }

        // Get the web page and wait until it is ready.
        public void GetIt()
        {
            MyBrowser.Visible = true;
            // Application.DoEvents in the loop below processes the messages that let navigation
            // progress. GetIt returns only once ReadyState reaches Complete.
            MyBrowser.Navigate(URL);

            // Loop until the browser is ready.
            while (MyBrowser.ReadyState != WebBrowserReadyState.Complete)
                Application.DoEvents();
        }

        //指定位置及高度画出网页
        public Bitmap DrawBitmap(int theight, int twidth)
        {
            // Captures at the browser's own size first and then scales. The target size is given
            // height first, so DrawBitmap(300, 400) yields an image 400 wide and 300 high.
            Bitmap OriginalImage = new Bitmap(Width, Height);
            Rectangle ImageRect = new Rectangle(); ;
            ImageRect.X = 0;
            ImageRect.Y = 0;
            ImageRect.Width = Width;
            ImageRect.Height = Height;
            MyBrowser.DrawToBitmap(OriginalImage, ImageRect);
            System.Drawing.Image tImg = OriginalImage;
            System.Drawing.Image resizedImage = new Bitmap(twidth, theight, tImg.PixelFormat);
            Graphics newg = Graphics.FromImage(resizedImage);
            newg.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighSpeed;
            newg.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;
            newg.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
            Rectangle newrct = new Rectangle(0, 0, twidth, theight);
            newg.DrawImage(tImg, newrct);
            try
            {
                return (Bitmap)resizedImage;
            }
            catch (Exception ex)
            {
                return null;
            }
            finally
            {
                // The full-size capture can be disposed because resizedImage has already been
                // drawn from it. MyBrowser is null afterwards, so a second DrawBitmap call fails.
                tImg.Dispose();
                tImg = null;
                MyBrowser.Dispose();
                MyBrowser = null;
            }
        }
    }
}
