/*
 * Lists the owners of the signed-in user's building, filtered by name, unit, mobile, owner list,
 * property type, manager status and vote status. Page_Load saves this URL as the return target,
 * sends users without jusername to login.aspx, checks that tUserWebModel grants the module,
 * refills the building boxes from session and builds the list on first load. Show_Table maps the
 * dropdown codes to query values and binds the result. btnOK reruns the query, and ddlProperty
 * toggles the manager and vote filters.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace WebVote.WebVote
{
	/// <summary>
	/// vote_ownerlist 的摘要说明。
	/// </summary>
	public class vote_ownerlist : System.Web.UI.Page
	{
        public WebClassOne.AboutVote vote = new WebClassOne.AboutVote();
        public string sBuildingCode;
        public string sBuilding;
        public string sName;
        public string sUnitNo;
        public string sMobile;
        public string sOwnerList;

        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Label Label5;
        protected global::WebVote.WebData.indexhead indexhead1;
        protected System.Web.UI.WebControls.Label lblBuilding;
        protected System.Web.UI.WebControls.TextBox txtBuilding;
        protected System.Web.UI.WebControls.TextBox txtBuildingCode;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.Label lblUnitNo;
        protected System.Web.UI.WebControls.TextBox txtUnitNo;
        protected System.Web.UI.WebControls.Label lblOwnerList;
        protected System.Web.UI.WebControls.TextBox txtOwnerList;
        protected System.Web.UI.WebControls.Label lblMobile;
        protected System.Web.UI.WebControls.TextBox txtMobile;
        protected System.Web.UI.WebControls.Label lblProperty;
        protected System.Web.UI.WebControls.DropDownList ddlProperty;
        protected System.Web.UI.WebControls.Label lblManager;
        protected System.Web.UI.WebControls.DropDownList ddlManager;
        protected System.Web.UI.WebControls.Label lblVote;
        protected System.Web.UI.WebControls.DropDownList ddlVote;
        protected System.Web.UI.WebControls.Button btnOK;
        protected System.Web.UI.WebControls.HyperLink hlkAdd2;
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.WebControls.Label lblMssage;
        protected System.Web.UI.WebControls.DataGrid DataGrid;
        protected System.Web.UI.WebControls.HyperLink hlkAdd;
        protected System.Web.UI.WebControls.Button btnReturn2;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            Session["login_RetURL"] = Request.Url.AbsoluteUri.ToString();
            // vote_ownerlist_delete redirects back to this URL after a delete, so the list returns
            // with the same query string.
            Session["vote_ownerlist_delete_RetURL"] = Request.Url.AbsoluteUri.ToString();
            if (Session["jusername"] == null) { Response.Redirect("login.aspx"); }
            else
            {
                Session["supervisor"] = "true";
                string models = Session["tUserWebModel"].ToString();
                // The permission check is a substring match on the module list. When the module is
                // missing, the alert script sends the browser to login and Response.End stops the
                // rest of the page.
                if (models.IndexOf("业委会信息管理") == -1)
                {
                    Response.Write("<script>alert('无权限，请重新登录！');window.location.href='login.aspx'</script>");
                    Response.End();
                }
                // These boxes are refilled from session on every request, postbacks included, so
                // the building used by the query always follows the session.
                this.txtBuilding.Text = Session["Building"].ToString();
                this.txtBuildingCode.Text = Session["BuildingCode"].ToString();
                if (!IsPostBack)
                {
                    // Later lists come from btnOK, which rebuilds the list with the current filter
                    // values.
                    Show_Table();
                }
            }
        }
        public void Show_Table()
        {
            sBuilding = this.txtBuilding.Text.ToString();
            sBuildingCode = this.txtBuildingCode.Text.ToString();
            sName = this.txtName.Text.ToString();
            sUnitNo = this.txtUnitNo.Text.ToString();
            sMobile = this.txtMobile.Text.ToString();
            sOwnerList = this.txtOwnerList.Text.ToString();
            // The manager and vote dropdowns share one code: "0" becomes an empty string, "1"
            // becomes "-1" and "2" becomes "0", while any other value passes through unchanged.
            // Choosing code 2 on ddlVote, for example, sends "0".
            string sManager = this.ddlManager.SelectedItem.Value.ToString();
            switch (sManager)
            {
                case "0":
                    sManager = "";
                    break;
                case "1":
                    sManager = "-1";
                    break;
                case "2":
                    sManager = "0";
                    break;
            }

            string sVote = this.ddlVote.SelectedItem.Value.ToString();
            switch (sVote)
            {
                case "0":
                    sVote = "";
                    break;
                case "1":
                    sVote = "-1";
                    break;
                case "2":
                    sVote = "0";
                    break;
            }

            // Property code "0" becomes "业主" and code "1" becomes "物业".
            string sProperty = this.ddlProperty.SelectedItem.Value.ToString();
            switch (sProperty)
            {
                case "0":
                    sProperty = "业主";
                    break;
                case "1":
                    sProperty = "物业";
                    break;
            }

            DataSet ds = new DataSet();
            // The building goes in as the text box value, and the last argument is always an empty
            // string.
            ds = vote.Owner_List_Query("tOwnerList", this.txtBuilding.Text.ToString(), sName, sUnitNo, sMobile, sOwnerList, sManager, sVote, sProperty, "");
            // Power level "0" is view-only: both add links and the grid's tenth column (index 9)
            // are hidden. The grid must define at least ten columns, or the index throws.
            if (Session["nUserPower"].ToString() == "0")
            {
                this.hlkAdd.Visible = false;
                this.hlkAdd2.Visible = false;
                DataGrid.Columns[9].Visible = false;
            }
            else
            {
                this.hlkAdd.Visible = true;
                this.hlkAdd2.Visible = true;
                DataGrid.Columns[9].Visible = true;
            }
            DataGrid.DataSource = ds.Tables[0];
            DataGrid.DataBind();
        }

        #region Web Form Designer generated code
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {

        }
        #endregion
        protected void btnOK_Click(object sender, System.EventArgs e)
        {
            Show_Table();
        }
        protected void btnOutput_Click(object sender, System.EventArgs e)
        {
            int result = 0;
            string strFile = "归类码清单";
            string sExcelTable = "Sheet1";
            if (result == 1)
            {
            }
            else
            {
            }
        }

        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("index.aspx");
        }
        /// <summary>
        /// Only visibility changes here and the list is not requeried. Hidden dropdowns keep their
        /// selections, and Show_Table still reads them on the next query.
        /// </summary>
        protected void ddlProperty_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            string sProperty = this.ddlProperty.SelectedItem.Value.ToString();
            switch (sProperty)
            {
                case "0":
                    this.lblManager.Visible = true;
                    this.ddlManager.Visible = true;
                    this.lblVote.Visible = true;
                    this.ddlVote.Visible = true;
                    break;
                case "1":
                    this.lblManager.Visible = false;
                    this.ddlManager.Visible = false;
                    this.lblVote.Visible = false;
                    this.ddlVote.Visible = false;
                    break;
            }
        }
    }
}
