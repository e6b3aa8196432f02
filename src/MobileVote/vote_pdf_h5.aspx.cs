/*
 * Shows one document as a PDF in the browser and offers related actions. Page_Load runs on
 * postbacks too: it looks the document up by the id query value, builds the building/name path and
 * writes the Pdfh5 viewer script. It then decides which buttons appear: Word download when a
 * matching .docx exists on disk, and attachments or photos when such rows exist. The button
 * handlers redirect using the path and id that Page_Load left in txtDocName and lblDocId.
 * SaveRemoteFile, httppdf, and httppdf_download with GetHttpLength fetch a remote file over HTTP
 * and save it on the server or stream it to the client.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Text;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Win32;
using System.Net;
using System.Net.Mail;
using WebClassOne;

using System.Web;
using System.Text;
using System.Security.Cryptography;
using System.IO;

//com引入
using Word = Microsoft.Office.Interop.Word;

namespace WebVote.MobileVote
{
    /// <summary>
    /// vote_pdf_h5 的摘要说明。
    /// </summary>
    public partial class vote_pdf_h5 : System.Web.UI.Page
    {
        public AboutVote vote = new AboutVote();

        protected void Page_Load(object sender, System.EventArgs e)
        {

            // These keys let the photo list, attachment list and attachment display pages return
            // to this document, query string included.
            Session["doc_pic_list_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["doc_pdf_list_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["doc_pdf_disp_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();

            String Id;
            Id = System.Convert.ToString(Request.QueryString["id"]);
            // With no IsPostBack check, every click reruns this lookup and resets the labels
            // before the handler runs. An id with no row fails at the Rows[0] read.
            DataSet myDS = vote.DocList_List_iId(Id);

            String sFilePath = myDS.Tables[0].Rows[0]["tFilePath"].ToString();
            String sBuilding = myDS.Tables[0].Rows[0]["tBuilding"].ToString();
            String sDocNo = myDS.Tables[0].Rows[0]["iNo"].ToString();
          
            string sTitle = vote.Get_DocName(sFilePath);
            // Single slash here, so building A and name x.pdf give A/x.pdf.
            sFilePath = sBuilding + "/" + sTitle;
          
            txtDocNameS.Text = sTitle;
            Session["FileName"] = sTitle;

            txtDocName.Text = sFilePath;
            lblDocId.Text = Id;

            lblDocNo.Text = "  文件编号：" + sDocNo;

            string sHtml = "<script type=\"text/javascript\" >";
            sHtml += "    var pdfh5;";
            sHtml += "    $(function () {";
            sHtml += "        $(\"#app\").remove();";
            sHtml += "        $(\"#demo\").show();";
            sHtml += "        pdfh5 = new Pdfh5('#demo', {";
            // JavaScript-string encoding keeps the path valid inside the quoted literal.
            sHtml += "    	    pdfurl: 'http://docs.example/doc/" + HttpUtility.JavaScriptStringEncode(sFilePath) + "' ";
            sHtml += "        });";
            sHtml += "    })";
            sHtml += "    </script>";

            ltlFile.Text = sHtml;


            string sDownLoad ="<a id='downloadLink' href='http://docs.example/doc/" + sFilePath + "' target='_blank' type='application/octet-stream' download='yourpdf.pdf' style='font-size: x-large'>下载</a>";


            //判断指定的文件是否存在，存在Word打标记按钮，不存在，不显示
                string sRootPath = System.Configuration.ConfigurationSettings.AppSettings["WebVote.docPath"] + sFilePath.Replace(".pdf", ".docx");

            // Replace swaps every .pdf in the path, so A/x.pdf is checked as docPath followed by
            // A/x.docx. Nothing is inserted between the two, so the configured docPath needs its
            // own trailing separator.
            if (System.IO.File.Exists(sRootPath))
            {
                btnWordDownload.Visible = true;
            }
            else
            {
                btnWordDownload.Visible = false;
            }

            DataSet myDS1 = new DataSet();
            DataTable pDT = new DataTable();
            myDS1 = vote.DocPdfList_List("tDocPdfList", Id);
            // No attachment rows hides the button; otherwise its text carries the count, e.g. 3
            // rows give Pdf附件显示（3）.
            if (myDS1.Tables[0].Rows.Count == 0)
            {
                btnPdfDisp.Visible = false;
            }
            else
            {
                btnPdfDisp.Text = "Pdf附件显示（" + myDS1.Tables[0].Rows.Count.ToString().Trim() + "）";

                // Shown only to a session Manager of -1, a UserPower of 2 or a Property of 物业.
                // Convert.ToString makes missing keys compare as empty strings.
                if (Convert.ToString(Session["Manager"]) == "-1" || Convert.ToString(Session["UserPower"]) == "2" || Convert.ToString(Session["Property"])== "物业")  btnPdfDisp.Visible = true;
                else btnPdfDisp.Visible = false;
            }

             DataSet myDS2 = new DataSet();
             DataTable pDT2 = new DataTable();
             myDS2 = vote.DocPicList_DocId("tDocPicList", Id, "");
            if (myDS2.Tables[0].Rows.Count == 0)
             {
                btnPicDisp.Visible = false;
             }
            else
            {
                btnPicDisp.Text = "照片显示（" + myDS2.Tables[0].Rows.Count.ToString().Trim() + "）";

                // Unlike the check above, a missing Manager or UserPower here writes a
                // window-closing script rather than hiding the button.
                if (Session["Manager"] == null)   Response.Write("<script>window.opener=null;window.close();</script>");
                else if (Session["UserPower"] == null)   Response.Write("<script>window.opener=null;window.close();</script>");
                else {
                btnPicDisp.Visible = true;
                }
            }
        }

        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            // Closes the window when no return URL has been stored.
            if (Session["vote_pdf_h5_RetURL"] == null) Response.Write("<script>window.opener=null;window.close();</script>");
            else { 
            String RetUrl = Session["vote_pdf_h5_RetURL"].ToString();
            Response.Redirect(RetUrl);
            }
        }


        /// <summary>
        ///保存远程文件
        /// </summary>
        /// <param name="saveLoadFile">保存到服务器上的文件路径前缀</param>
        /// <param name="pdfFile">远程文件地址</param>
        /// <returns></returns>
        public string SaveRemoteFile(string saveLoadFile, string pdfFile)
        {
            string saveUrl;
            // Each call writes to a new file named by a hyphenated GUID appended directly to the
            // prefix, so a folder prefix must end with a separator.
            saveUrl = saveLoadFile + Guid.NewGuid().ToString("D") + ".pdf";
            Uri u = new Uri(pdfFile);
            HttpWebRequest req = (HttpWebRequest)System.Net.WebRequest.Create(u);
            var rst = req.GetResponse();
            using (Stream stream = rst.GetResponseStream())
            {
                using (FileStream fs = File.Create(saveUrl))
                {
                    byte[] b = new byte[102400];
                    int i = 1;
                    // Each pass copies up to 10240 bytes through the larger buffer. The loop stops
                    // after Read returns 0, and that last Write of 0 bytes writes nothing.
                    while (i > 0)
                    {
                        i = stream.Read(b, 0, 10240);
                        fs.Write(b, 0, i);
                    }
                }
            }
            return saveUrl;
        }

         /// <summary>
         /// Downloads filePath and appends its bytes to startPath, returning startPath on success.
         /// An empty body returns an empty string without creating the file, and any exception also
         /// yields an empty string. FileMode.Append grows an existing file rather than replacing
         /// it.
         /// </summary>
         public string httppdf(string filePath, string startPath)   //定义下载pdf文件代码功能。（安装报告）
         {
             try
             {
                 FileStream fs = null;
                 HttpWebRequest request = WebRequest.Create(filePath) as HttpWebRequest;
                 HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                 Stream stream = response.GetResponseStream();
                 byte[] bt = new byte[4096];
                 int read = stream.Read(bt, 0, bt.Length);  

                 if (read > 0)
                 {
                     fs = new FileStream(startPath, FileMode.Append, FileAccess.Write, FileShare.ReadWrite);
                     while (read > 0)
                     {
                         fs.Write(bt, 0, read);
                         read = stream.Read(bt, 0, bt.Length);
                     }
                     fs.Close();
                 }
                 else
                 {
                     return "";
                 }
                 stream.Close();
                 return startPath;
             }
             catch (Exception)
             {
                 return "";
             }
         }

        protected void btnDownload_Click(object sender, System.EventArgs e)
        {
            string sPdfPath = "http://docs.example/doc/" + txtDocName.Text.ToString();
            string sTitle = txtDocNameS.Text.ToString();

            Response.Redirect(sPdfPath);        //弹出式窗口下载pdf文件,只能调出acobe查看器。
        }

        /// <summary>
        /// Streams a remote file to the client as an attachment. GetHttpLength makes one request
        /// for the size, and a second request fetches the body. The body is buffered whole in
        /// memory before BinaryWrite, and Response.End then ends the request.
        /// </summary>
        public string httppdf_download(string sFileName, string sFileUrl)   //定义下载pdf文件代码功能。
        {
            string filePath = sFileUrl;
            // The extension is the text after the last dot of the URL, so a URL ending in x.pdf
            // yields pdf and the download is named sFileName.pdf.
            string[] _values = filePath.Split('.');
            long file_leng = GetHttpLength(filePath);
            // A length of 0 comes from GetHttpLength on a non-OK status or on an error.
            if (file_leng == 745 || file_leng == 0)   //文件不存在
            {
                Page.ClientScript.RegisterClientScriptBlock(GetType(), "js", "<script>alert(‘远程文件不存在‘);</script>");
                return "";
            }
            HttpWebRequest request = WebRequest.Create(filePath) as HttpWebRequest;
            HttpWebResponse response = request.GetResponse() as HttpWebResponse;
            Stream stream = response.GetResponseStream();
            stream.Flush();

            HttpContext LocalContext = HttpContext.Current;

            LocalContext.Response.ContentType = "application/pdf";
            LocalContext.Response.ContentEncoding = Encoding.UTF8;
            LocalContext.Response.Charset = "";
            // The name is URL-encoded as UTF-8 so non-ASCII characters survive in the header.
            LocalContext.Response.AppendHeader("Content-Disposition", "attachment;filename=" + HttpUtility.UrlEncode(sFileName + "." + _values[_values.Length - 1], Encoding.UTF8));
            LocalContext.Response.AddHeader("Content-Length", file_leng.ToString());

            byte[] bbb = new byte[512];
            MemoryStream dr1 = new MemoryStream();
            int read1 = 0;
            int read = stream.Read(bbb, 0, bbb.Length);
            while (read > 0)
            {
                dr1.Write(bbb, 0, read);
                read1 += read;
                read = stream.Read(bbb, 0, bbb.Length);
            }
            LocalContext.Response.BinaryWrite(dr1.ToArray());
            LocalContext.Response.End();
            stream.Close();
            return "";
        }
        /// <summary>
        /// Issues a GET and returns its Content-Length when the status is OK, else 0. Exceptions
        /// also give 0, and a response without a length gives -1.
        /// </summary>
        private static long GetHttpLength(string url)
        {
            long length = 0;
            try
            {
                HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(url);
                HttpWebResponse rsp = (HttpWebResponse)req.GetResponse();
                if (rsp.StatusCode == HttpStatusCode.OK)
                {
                    length = rsp.ContentLength;
                }
                rsp.Close();
                return length;
            }
            catch (System.Exception)
            {
                return length;
            }
        }

        protected void btnPicDisp_Click(object sender, System.EventArgs e)
        {
            // lblDocId.Text was set again by Page_Load on this same postback.
            String RetUrl = "doc_pic_list_h5.aspx?id=" + lblDocId.Text.ToString();
            Response.Redirect(RetUrl);
        }
        protected void btnReturnMain_Click(object sender, System.EventArgs e)
        {
            string sUrl1 = Session["vote_main_h5"].ToString();
            Response.Redirect(sUrl1);
        }

        protected void btnWordDownload_Click(object sender, System.EventArgs e)
        {
            // Same path with .pdf replaced by .docx, matching the file whose existence Page_Load
            // checked.
            string sPdfPath = "http://docs.example/doc/" + txtDocName.Text.ToString().Replace(".pdf",".docx");
            string sTitle = txtDocNameS.Text.ToString();

            Response.Redirect(sPdfPath);
        }
        protected void btnPdfDisp_Click(object sender, System.EventArgs e)
        {
            // Opens the attachment list for the document id that Page_Load put in lblDocId.
            String RetUrl = "doc_pdf_list_h5.aspx?id=" + lblDocId.Text.ToString();
            Response.Redirect(RetUrl);
        }
    }
}
