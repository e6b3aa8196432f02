/*
 * Deletes the unit-number record named by the query-string id, but only on the first request and
 * only when the lookup returns exactly one row whose building equals the session's building. On
 * success it redirects to the stored return address; otherwise the page stays with no message.
 */
namespace WebVote.WebVote
{
    using System;
    using System.Web.UI.WebControls;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using WebVote;
    ///
    /// vote_unitnolist_delete 的摘要说明。
    ///
    public class vote_unitnolist_delete : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlTable TABLE2;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.HyperLink HyperLink2;
        protected System.Web.UI.WebControls.HyperLink HyperLink1;

        //添加项目定义
        #region
        public int DelResult;
        public WebClassOne.AboutVote vote = new WebClassOne.AboutVote();
        #endregion

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Convert.ToString on a missing id yields null, which is passed to the lookup as is.
            string sUnitId = Convert.ToString(Request.QueryString["id"]);
            // Response.Redirect ends the request, so users who are not logged in never reach the
            // delete.
            if (Session["jusername"] == null)
            {
                Response.Redirect("login.aspx");
            }
            else
            {
                #region
                if (!IsPostBack)
                {

                    
                }
                #endregion 
            }
            //只在打开时删本楼盘的栋室号
            System.Data.DataSet ds = vote.UnitNo_List("tUnitNo", sUnitId);
            // A row in building X with building Y in session is not deleted, and DelResult stays
            // 0.
            if (!IsPostBack && ds.Tables[0].Rows.Count == 1 && ds.Tables[0].Rows[0]["tBuilding"].ToString() == Session["Building"].ToString())
                DelResult = vote.UnitNoList_Delete(sUnitId);

            // DelResult is 0 on postbacks and when the checks fail, so only a delete that returns
            // 1 redirects.
            if (DelResult == 1)
            {
                Label6.Text = "删除成功!";
                string backurl = Session["vote_unitnolist_delete_RetURL"].ToString();
                Response.Redirect(backurl);
            }
            else
            {
            }
        }

        #region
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
