/*
 * Hides a document record instead of removing it. A request with a query-string id reads that
 * record's file path, checks the login Session, and calls DocList_bDisp_Update for the id. No file
 * is deleted here.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;
using System.Data.SqlClient;

namespace WebVote.WebVote
{
    /// <summary>
    /// vote_doclist_delete 的摘要说明。
    /// </summary>	
    public class vote_doclist_delete : System.Web.UI.Page
    {
        public int DelResult = 0;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;

        protected System.Web.UI.HtmlControls.HtmlTable TABLE2;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.HyperLink HyperLink2;
        protected System.Web.UI.WebControls.HyperLink HyperLink1;

        //定义一个下面使用的方法对象
        public AboutVote vote = new AboutVote();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            string iId = Convert.ToString(Request.QueryString["id"]);
            string sFilePath = vote.Get_DocList_FilePath(iId);
            // Response.Redirect ends the response by default, so a request without a login Session
            // stops here before the update.
            if (Session["jusername"] == null)
            {
                Response.Redirect("login.aspx");
            }
            else
            {
                if (!IsPostBack)
                {
                }
            }
            // Runs on every logged-in request, postbacks included, for whatever id is in the query
            // string.
            DelResult = vote.DocList_bDisp_Update(iId);
        }

        #region Web 窗体设计器生成的代码

        override protected void OnInit(EventArgs e)
        {
            InitializeComponent();
            base.OnInit(e);
        }

        private void InitializeComponent()
        {
        }
        #endregion
    }
}
