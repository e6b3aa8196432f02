/*
 * Plays a video named by the src query value and lets a signed-in user upload a short video.
 * Page_Load writes an HTML5 video element whose source is the attribute-encoded src value.
 * UploadButton_Click saves an uploaded .mp4 or .mov file into the folder configured as
 * WebVote.repairPicPath.
 */
using System;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Win32;
using System.Net.Mail;

namespace WebVote.MobileVote
{
    /// <summary>
    /// vote_video_h5 的摘要说明。
    /// </summary>
    public partial class vote_video_h5 : System.Web.UI.Page
    {

        protected void Page_Load(object sender, System.EventArgs e)
        {

            String sFileName = System.Convert.ToString(Request.QueryString["src"]);

            string sHtml = "";

            sHtml += "<video width=\"1000\" height=\"500\" controls=\"controls\" preload=\"auto\">";
            // Attribute encoding keeps quotes in the query value from ending the src attribute.
            sHtml += "<source src=\"" + HttpUtility.HtmlAttributeEncode(sFileName) + "\" type=\"video/mp4\">";
            sHtml += "</video>";
            ltlFile.Text = sHtml;
        }


        protected void UploadButton_Click(object sender, System.EventArgs e)
        {
            string sDir = "\\Uploads\\";

            string sPath = Request.PhysicalApplicationPath;
            // A missing session owner redirects to login. Response.Redirect ends the request, so
            // nothing is saved.
            if (Session["OwnerId"] == null)
            {
                Response.Redirect("vote_login_h5.aspx");
            }

            // Specify the path on the server to
            // save the uploaded file to.

            if (FileUpload1.HasFile)
            {
                //将要使用的服务器上的路径。
                String savePath = System.Configuration.ConfigurationSettings.AppSettings["WebVote.repairPicPath"];

                //将要保存的图片的名称。
                String filename = Server.HtmlEncode(System.IO.Path.GetFileName(FileUpload1.FileName));

                //结合保存路径和图片名，形成服务器上图片保存的完整路径。
                String fileloc = savePath + filename;

                //只收10M以内的mp4、mov视频,不覆盖已有文件
                string endStr = System.IO.Path.GetExtension(filename).ToLower();
                // Lower-casing first lets .MP4 and .MOV through. ContentLength counts bytes, so a
                // file of 10500000 bytes or more is refused.
                if ((endStr != ".mp4" && endStr != ".mov") || FileUpload1.PostedFile.ContentLength >= 10500000 || System.IO.File.Exists(fileloc))
                {
                    // Returning here leaves the file unsaved and shows this message.
                    UploadStatusLabel.Text = "Only a new mp4 or mov video under 10 MB can be uploaded.";
                    return;
                }

                //调用SaveAs方法，将上传文件保存到服务器上。
                FileUpload1.SaveAs(fileloc);
                UploadStatusLabel.Text = "Your file was uploaded successfully.";

            }
            else
            {
                UploadStatusLabel.Text = "You did not specify a file to upload.";
            }

        }
    }
}
