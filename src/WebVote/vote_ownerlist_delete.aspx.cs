/*
 * Deletes the owner named by the id query value and then returns to the saved owner-list URL. The
 * delete runs only on the first request, only when Owner_List finds exactly one row for that id,
 * and only when that row's building equals the session Building. Otherwise DelResult stays 0 and
 * the page renders without redirecting.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace WebVote.WebVote
{
	/// <summary>
	/// vote_ownerlist_delete 的摘要说明。
	/// </summary>
	public class vote_ownerlist_delete : System.Web.UI.Page
    {
        public int DelResult;

        public WebClassOne.AboutVote vote = new WebClassOne.AboutVote();

        protected System.Web.UI.HtmlControls.HtmlForm Form1;

        protected System.Web.UI.HtmlControls.HtmlTable TABLE2;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.HyperLink HyperLink2;
        protected System.Web.UI.WebControls.HyperLink HyperLink1;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            string sId = Convert.ToString(Request.QueryString["id"]);
            // Response.Redirect ends the request, so a visitor without jusername never reaches the
            // lookup or the delete.
            if (Session["jusername"] == null) { Response.Redirect("login.aspx"); }
            else { if (!IsPostBack) { } }
            //只在打开时删本楼盘的业主
            System.Data.DataSet ds = vote.Owner_List("tOwner", sId);
            // An id whose owner row lists another building, for example, fails this test and
            // leaves DelResult at 0.
            if (!IsPostBack && ds.Tables[0].Rows.Count == 1 && ds.Tables[0].Rows[0]["tBuilding"].ToString() == Session["Building"].ToString())
                DelResult = vote.OwnerList_Delete(sId);
            // A return of 1 is the only success case, and the redirect happens before the label
            // text is ever rendered.
            if (DelResult == 1)
            {
                Label6.Text = "删除成功!";
                string RetURL = Session["vote_ownerlist_delete_RetURL"].ToString();
                Response.Redirect(RetURL);
            }
            else
            {
            }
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
        /// 设计器支持所需的方法 - 不要使用代码编辑器修改
        /// 此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {    
        }
        #endregion
    }
}
