/*
 * Holds two admin list pages: vote_unitnolist lists the unit numbers of the session's building,
 * and vote_code_set lists the code entries of the kind picked by the code query value. Both follow
 * the same path. Page_Load stores the page URL under return keys and sends visitors without
 * jusername in the session to login.aspx. It then requires the 业委会信息管理 module in tUserWebModel,
 * refills the building boxes from the session and binds the grid on first load. Show_Table reads
 * the boxes and queries AboutVote. The query button rebinds, and the return button goes to
 * index.aspx.
 */
#region
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;
#endregion

namespace WebVote.WebVote
{
    /// <summary>
    /// vote_unitnolist 的摘要说明。
    /// </summary>
    public class vote_unitnolist : System.Web.UI.Page
    {
        #region 定义公共变量
        public string sBuildingCode;
        public string sBuilding;
        public string sUnitNo;
        public string sBuildingNo;
        public string sFloor;
        public string sRoom;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Label Label5;
        protected global::WebVote.WebData.indexhead indexhead1;
        protected System.Web.UI.WebControls.Label lblBuilding;
        protected System.Web.UI.WebControls.TextBox txtBuilding;
        protected System.Web.UI.WebControls.TextBox txtBuildingCode;
        protected System.Web.UI.WebControls.Label lblUnitNo;
        protected System.Web.UI.WebControls.TextBox txtUnitNo;
        protected System.Web.UI.WebControls.Button btnOK;
        protected System.Web.UI.WebControls.HyperLink HyperLink2;
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.WebControls.Label lblMssage;
        protected System.Web.UI.WebControls.DataGrid DataGrid;
        protected System.Web.UI.WebControls.HyperLink HyperLink1;
        protected System.Web.UI.WebControls.Button btnReturn2;
        #endregion
        #region 定义父函数
        public AboutVote vote = new AboutVote();
        #endregion
        #region 页面初始化
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Stored on every request, postbacks included, so the login and delete return keys
            // hold this page's full address with its query string.
            Session["login_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["vote_unitnolist_delete_RetURL"] = Request.Url.AbsoluteUri.ToString();
            if (Session["jusername"] == null)
            {
                // Response.Redirect ends the response, so nothing below runs without a login.
                Response.Redirect("login.aspx");
            }
            else
            {
                Session["supervisor"] = "true";
                String sTemp = Session["tUserWebModel"].ToString();
                // The module list is matched as a substring. A user whose tUserWebModel lacks
                // 业委会信息管理 gets an alert and a script redirect.
                if (sTemp.IndexOf("业委会信息管理") == -1)
                {
                    Response.Write("<script>alert('无权限，请重新登录！');window.location.href='login.aspx'</script>");
                    // Response.Write does not end the response, so this return only leaves
                    // Page_Load. The page still renders after the script, but its grid is not
                    // bound.
                    return;
                }

                // Refilled on every request that passes the checks, so these boxes show the
                // session's building whatever was posted back.
                txtBuilding.Text = Session["Building"].ToString();
                txtBuildingCode.Text = Session["BuildingCode"].ToString();

                // 在此处放置用户代码以初始化页面
                if (!IsPostBack)
                {
                    // Later postbacks keep the grid from view state until a button rebinds it.
                    Show_Table();
                }
            }
        }
        /// <summary>
        /// 绑定表格
        /// </summary>
        public void Show_Table()
        {
            #region 获取参数
            sBuilding = txtBuilding.Text.ToString();
            sBuildingCode = txtBuildingCode.Text.ToString();
            sUnitNo = txtUnitNo.Text.ToString();
            #endregion
            #region 查询
            DataSet ds = new DataSet();
            // Only the building name and the typed unit number go to the query. An empty unit box
            // is passed as an empty string.
            ds = vote.UnitNo_List_Query("tUnitNoList", sBuilding, sUnitNo);

            DataGrid.DataSource = ds.Tables[0];
            DataGrid.DataBind();
            #endregion

        }
        #endregion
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

        #region 查询按钮
        /// <summary>
        /// Rebinds with the current box values; the building boxes were already refilled from the
        /// session in Page_Load.
        /// </summary>
        protected void btnOK_Click(object sender, System.EventArgs e)
        {
            Show_Table();
        }
        #endregion

        #region 输出按钮
        protected void btnOutput_Click(object sender, System.EventArgs e)
        {
            int iActiveNo = 0;
            string sTempTitle = "归类码清单";
            string sTempSheetName = "Sheet1";
            if (iActiveNo == 1)
            {
            }
            else
            {

            }
        }
        #endregion
        #region 返回按钮
        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("index.aspx");
        }
        #endregion
    }

    /// <summary>
    /// vote_code_set 的摘要说明。
    /// </summary>
    public class vote_code_set : System.Web.UI.Page
    {
        #region 定义公共变量
        public string sBuildingCode;
        public string sBuilding;
        public string sCode;
        public string sName;
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Label Label5;
        protected global::WebVote.WebData.indexhead indexhead1;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.Label lblBuilding;
        protected System.Web.UI.WebControls.TextBox txtBuilding;
        protected System.Web.UI.WebControls.TextBox txtBuildingCode;
        protected System.Web.UI.WebControls.Label lblCode;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.Button btnOK;
        protected System.Web.UI.WebControls.Button btnOutput;
        protected System.Web.UI.WebControls.HyperLink HyperLink2;
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.WebControls.Label lblMssage;
        protected System.Web.UI.WebControls.DataGrid DataGrid;
        protected System.Web.UI.WebControls.HyperLink HyperLink1;
        protected System.Web.UI.WebControls.Button btnReturn2;
        #endregion
        #region 定义父函数
        public AboutVote vote = new AboutVote();
        #endregion
        #region 页面初始化
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // The same address is saved under the login key and under the add, delete and edit
            // return keys.
            Session["login_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["vote_code_set_add_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["vote_code_set_delete_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["vote_code_set_edit_RetURL"] = Request.Url.AbsoluteUri.ToString();
            if (Session["jusername"] == null)
            {
                Response.Redirect("login.aspx");
            }
            else
            {
                // Set to true for every user past the login check, before the module test runs.
                Session["supervisor"] = "true";
                String sTemp = Session["tUserWebModel"].ToString();
                if (sTemp.IndexOf("业委会信息管理") == -1)
                {
                    Response.Write("<script>alert('无权限，请重新登录！');window.location.href='login.aspx'</script>");
                    return;
                }

                txtBuilding.Text = Session["Building"].ToString();
                txtBuildingCode.Text = Session["BuildingCode"].ToString();

                // 在此处放置用户代码以初始化页面
                if (!IsPostBack)
                {
                    Show_Table();
                }
            }
        }
        /// <summary>
        /// 绑定表格
        /// </summary>
        public void Show_Table()
        {
            #region 获取参数
            string sTable = "";
            // The code value picks the table and title: 1 gives tBuildingNo (楼栋设定) and 6 gives
            // tRoomNo (室号设定). Any other value, or none, leaves both empty, and the empty table
            // name still goes to the session and to Code_List.
            string sType = Convert.ToString(Request.QueryString["code"]);
            string sCodeName = "";
            switch (sType)
            {
                case "1":
                    sTable = "tBuildingNo";
                    sCodeName = "楼栋设定";
                    break;
                case "6":
                    sTable = "tRoomNo";
                    sCodeName = "室号设定";
                    break;
            }
            // Both are written to the session on every bind, so later requests in the same session
            // see the table and title of the latest list shown.
            Session["tTable"] = sTable;
            Session["tCodeName"] = sCodeName;
            // With code 6 the title reads 业委会信息管理系统--室号设定.
            lblTitle.Text = "业委会信息管理系统--" + sCodeName;
            sBuilding = txtBuilding.Text.ToString();
            sBuildingCode = txtBuildingCode.Text.ToString();
            sCode = txtCode.Text.ToString();
            sName = txtName.Text.ToString();
            #endregion
            #region 查询
            DataSet ds = new DataSet();
            // The code and name boxes are passed as filters together with the building name.
            ds = vote.Code_List(sTable, sBuilding, sCode, sName);

            DataGrid.DataSource = ds.Tables[0];
            DataGrid.DataBind();
            #endregion

        }
        #endregion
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

        #region 查询按钮
        /// <summary>
        /// Rebinds using the code value still in the query string, so a postback keeps the same
        /// table.
        /// </summary>
        protected void btnOK_Click(object sender, System.EventArgs e)
        {
            Show_Table();
        }
        #endregion
        #region 输出按钮
        protected void btnOutput_Click(object sender, System.EventArgs e)
        {
            int iActiveNo = 0;
            string sTempTitle = "归类码清单";
            string sTempSheetName = "Sheet1";
            if (iActiveNo == 1)
            {
            }
            else
            {

            }
        }
        #endregion

        #region 返回按钮
        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("index.aspx");
        }
        #endregion
    }
}
