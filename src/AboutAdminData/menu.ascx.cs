/*
 * Builds the admin navigation as a two-level repeater. Page_Load binds the parent repeater to the
 * top-level rows of Admin_channel and data-binds the whole page, and getChildDataSource returns
 * each parent's child channels. A user whose loginname is 示例管理员, or whose adminpower is 2, sees
 * every child; everyone else sees only the codes listed in adminchannel.
 */
namespace WebVote.AboutAdminData
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.SessionState;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using System.Web.UI.WebControls;
    using WebClassOne;

    public class menu : System.Web.UI.UserControl
    {
        protected System.Web.UI.WebControls.Repeater parent;
        public DataSet dsReapterl;
        public DataSet dsReapterc;

        public AboutManage rsparent = new AboutManage();
		#region Web 窗体设计器生成的代码
        protected object getChildDataSource(string id)
        {
        dsReapterc = new DataSet();
        // The child table is fetched again on every call, that is, once for each parent item
        // bound.
        dsReapterc = rsparent.ChannelRepeaterC("Admin_channel");
            DataView dv = dsReapterc.Tables[0].DefaultView;
             if (Session["loginname"].ToString() == "示例管理员" || Session["adminpower"].ToString() == "2")
             {
                 // int.Parse throws FormatException if the parent id is not numeric.
                 dv.RowFilter = "ChannelParent=" + int.Parse( id);
             }
             else 
             {
           
                 // Turns the comma list into a quoted IN list for RowFilter, doubling any single
                 // quotes first: A,B becomes 'A','B'.
                 string sctemp = "'" + Session["adminchannel"].ToString().Replace("'", "''").Replace(",", "','") + "'";
                 dv.RowFilter = "ChannelParent=" + int.Parse(id) + " and ChannelCode in (" + sctemp + ") ";
             }
            return dv;
        }
        protected void Page_Load(object sender, System.EventArgs e)
        {
            dsReapterl = new DataSet();
            dsReapterl = rsparent.ChannelRepeaterP("Admin_channel");
            parent.DataSource = dsReapterl.Tables["Admin_channel"];
            // Page.DataBind binds every control on the page, including the nested child bindings
            // that call getChildDataSource.
            Page.DataBind();
        }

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
