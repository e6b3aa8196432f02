/*
 * Displays one PDF attachment in the browser. Page_Load looks the attachment up by the id query
 * value and builds a path from the session's Building and the document name. It then writes a
 * script that opens that path with Pdfh5. There is no IsPostBack check, so each button click
 * reruns this lookup before its handler. btnDownload redirects to the path held in txtDocName, and
 * the return buttons go to URLs other pages stored in the session.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Win32;
using System.Net.Mail;
using WebClassOne;

using System.Web;
using System.Security.Cryptography;

namespace WebVote.MobileVote
{
    /// <summary>
    /// doc_pdf_disp_h5 的摘要说明。
    /// </summary>
    public partial class doc_pdf_disp_h5 : System.Web.UI.Page
    {
        public AboutVote vote = new AboutVote();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            String Id;
            Id = System.Convert.ToString(Request.QueryString["id"]);
            DataSet myDS = vote.DocPdfList_Detail(Id);
            // Expects at least one row for the id; an unknown id fails at the Rows[0] read.
            String sFilePath = myDS.Tables[0].Rows[0]["tFilePath"].ToString();
            string sTitle = vote.Get_DocName(sFilePath);
            txtDocNameS.Text = sTitle;
            String sBuilding = Session["Building"].ToString();

            // Folder and name are joined with two slashes, so building A and name x.pdf give
            // A//x.pdf, and that string is what btnDownload later uses.
            sFilePath = sBuilding + "//"+vote.Get_DocName(sFilePath);
            txtDocName.Text = sFilePath;

            string sHtml = "<script type=\"text/javascript\" >";
            sHtml += "    var pdfh5;";
            sHtml += "    $(function () {";
            sHtml += "        $(\"#app\").remove();";
            sHtml += "        $(\"#demo\").show();";
            sHtml += "        pdfh5 = new Pdfh5('#demo', {";
            // The path is JavaScript-string encoded because it sits inside a quoted script
            // literal.
            sHtml += "    	    pdfurl: 'http://docs.example/doc/" + HttpUtility.JavaScriptStringEncode(sFilePath) + "' ";
            sHtml += "        });";
            sHtml += "    })";
            sHtml += "    </script>";

            ltlFile.Text = sHtml;


            string sDownLoad = "<a id='downloadLink' href='http://docs.example/doc/" + sFilePath + "' target='_blank' type='application/octet-stream' download='yourpdf.pdf' style='font-size: x-large'>下载</a>";

            string sRootPath = System.Configuration.ConfigurationSettings.AppSettings["WebVote.docPath"] + sFilePath.Replace(".pdf", ".docx");
        }

        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            // Throws if no page has stored doc_pdf_disp_h5_RetURL in this session.
            String RetUrl = Session["doc_pdf_disp_h5_RetURL"].ToString();
            Response.Redirect(RetUrl);
        }

        protected void btnDownload_Click(object sender, System.EventArgs e)
        {
            string sPdfPath = "http://docs.example/doc/" + txtDocName.Text.ToString();
            string sTitle = txtDocNameS.Text.ToString();

            Response.Redirect(sPdfPath);        //弹出式窗口下载pdf文件,只能调出acobe查看器。
        }

        protected void btnReturnMain_Click(object sender, System.EventArgs e)
        {
            // vote_main_h5 holds the main page's URL, which that page writes on every load.
            string sUrl1 = Session["vote_main_h5"].ToString();
            Response.Redirect(sUrl1);
        }
    }
}
