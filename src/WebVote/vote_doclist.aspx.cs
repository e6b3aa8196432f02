/*
 * Lists the documents of the session building, filtered by class, file name, display, vote,
 * manager and an issue-date range. Every request first requires a jusername session value and a
 * tUserWebModel string containing 业委会信息管理, then refills the building boxes from session. The first
 * request also fills the class list, sets a default range of the last 180 days, hides the filters
 * the session flags disallow, and shows the grid. Show_Table maps the dropdown codes to query
 * values and rebinds the grid. Each calendar is opened by its button and closed by picking a date,
 * which writes the date into its text box.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;

namespace WebVote.WebVote
{
    public class vote_doclist : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Label Label5;
        protected global::WebVote.WebData.indexhead indexhead1;
        protected System.Web.UI.WebControls.Label lblBuilding;
        protected System.Web.UI.WebControls.TextBox txtBuilding;
        protected System.Web.UI.WebControls.TextBox txtBuildingCode;
        protected System.Web.UI.WebControls.Label lblFileName;
        protected System.Web.UI.WebControls.TextBox txtFileName;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.DropDownList ddlClass;
        protected System.Web.UI.WebControls.Label lblDisp;
        protected System.Web.UI.WebControls.DropDownList ddlDisp;
        protected System.Web.UI.WebControls.Label lblVote;
        protected System.Web.UI.WebControls.DropDownList ddlVote;
        protected System.Web.UI.WebControls.Label lblManager;
        protected System.Web.UI.WebControls.DropDownList ddlManager;
        protected System.Web.UI.WebControls.Label lblIssueDate1;
        protected System.Web.UI.WebControls.TextBox txtIssueDate1;
        protected System.Web.UI.WebControls.Button btnSelect1;
        protected System.Web.UI.WebControls.Calendar calIssueDate1;
        protected System.Web.UI.WebControls.Label lblIssueDate2;
        protected System.Web.UI.WebControls.TextBox txtIssueDate2;
        protected System.Web.UI.WebControls.Button btnSelect2;
        protected System.Web.UI.WebControls.Calendar calIssueDate2;
        protected System.Web.UI.WebControls.Button btnOK;
        protected System.Web.UI.WebControls.HyperLink hlkAdd2;
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.WebControls.Label lblMssage;
        protected System.Web.UI.WebControls.DataGrid DataGrid;
        protected System.Web.UI.WebControls.HyperLink hlkAdd;
        protected System.Web.UI.WebControls.Button btnReturn2;

        public AboutVote vote = new AboutVote();

        public string sBuildingCode;
        public string sBuilding;
        public string sClass;
        public string sFileName;
        public string sDisp;
        public string sVote;
        public string sManager;
        public string sIssueDate1;
        public string sIssueDate2;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Recorded before the session check, so it is set even when the visitor is sent to
            // login.aspx.
            Session["login_RetURL"] = Request.Url.AbsoluteUri.ToString();
            if (Session["jusername"] == null)
            {
                Response.Redirect("login.aspx");
            }
            else
            {
                // Written on every authenticated request, postbacks included.
                Session["supervisor"] = "true";
                string sWebModel = Session["tUserWebModel"].ToString();

                // Response.End stops the request after the alert script, so nothing below runs for
                // a user without this module.
                if (sWebModel.IndexOf("业委会信息管理") == -1) { Response.Write("<script>alert('无权限，请重新登录！');window.location.href='login.aspx'</script>"); Response.End(); }

                // These lines run on each postback too, resetting the building boxes to the
                // session values before Show_Table reads them.
                txtBuilding.Text = Session["Building"].ToString();
                txtBuildingCode.Text = Session["BuildingCode"].ToString();

                if (!IsPostBack)
                {
                    DataSet dsClass = new DataSet();
                    dsClass = vote.Class_List(txtBuildingCode.Text.ToString());
                    // The appended 全部 row gets only tName, so it sits at the end of the list with
                    // its other columns empty; selecting it by value makes it the default.
                    DataRow dr = dsClass.Tables[0].NewRow();
                    dr["tName"] = "全部";
                    dsClass.Tables[0].Rows.Add(dr);
                    ddlClass.DataSource = dsClass.Tables[0].DefaultView;
                    ddlClass.DataTextField = dsClass.Tables[0].Columns["tName"].ToString();
                    ddlClass.DataValueField = dsClass.Tables[0].Columns["tName"].ToString();
                    ddlClass.DataBind();
                    ddlClass.SelectedValue = "全部";
                    dsClass.Dispose();
                    string sclass = ddlClass.SelectedValue.ToString();
                    
                    // The default range runs from 180 days before today through today, both as
                    // yyyy-MM-dd text. The calendars are preset by parsing that text back.
                    sIssueDate1 = System.DateTime.Now.AddDays(-180).ToString("yyyy-MM-dd");
                    sIssueDate2 = System.DateTime.Now.AddDays(0).ToString("yyyy-MM-dd");

                    txtIssueDate1.Text = sIssueDate1;txtIssueDate2.Text = sIssueDate2;
                    calIssueDate1.SelectedDate = Convert.ToDateTime(sIssueDate1);
                    calIssueDate2.SelectedDate = Convert.ToDateTime(sIssueDate2);
                    // bManager "0" hides the manager filter and nUserPower "0" hides the display
                    // filter. Show_Table also reads these flags, so both must be in session.
                    if (Session["bManager"].ToString() == "0") { lblManager.Visible = false; ddlManager.Visible = false; }
                    if (Session["nUserPower"].ToString() == "0") { lblDisp.Visible = false; ddlDisp.Visible = false; }

                    Show_Table();
                }
            }
        }
        public void Show_Table()
        {
            
            // SelectedItem is null only when a list has no items, which would throw here.
            sClass = ddlClass.SelectedItem.Value.ToString();
            sBuilding = txtBuilding.Text.ToString();
            sBuildingCode = txtBuildingCode.Text.ToString();
            sFileName = txtFileName.Text.ToString();
            sDisp = ddlDisp.SelectedItem.Value.ToString();
            // The codes map "0" to an empty string, "1" to "-1" and "2" to "0"; any other value is
            // passed unchanged. The vote and manager lists below use the same mapping.
            switch (sDisp)
            {
                case "0": sDisp = ""; break;
                case "1": sDisp = "-1"; break;
                case "2": sDisp = "0"; break;
            }
            sVote = ddlVote.SelectedItem.Value.ToString();
            switch (sVote)
            {
                case "0": sVote = ""; break;
                case "1": sVote = "-1"; break;
                case "2": sVote = "0"; break;
            }
            sManager = ddlManager.SelectedItem.Value.ToString();
            switch (sManager)
            {
                case "0": sManager = ""; break;
                case "1": sManager = "-1"; break;
                case "2": sManager = "0"; break;
            }
            // For these users the manager value is fixed at "0", whatever the hidden dropdown
            // holds.
            if (Session["bManager"].ToString() == "0") 
            { 
                sManager = "0";
            }
            
            // The dates go to the query as typed text, without being parsed.
            sIssueDate1 = txtIssueDate1.Text.ToString();
            sIssueDate2 = txtIssueDate2.Text.ToString();
            DataSet ds = new DataSet();
            ds = vote.DocList_List("tDocList", sClass, sBuilding, sFileName, sManager,sDisp, sVote, sIssueDate1, sIssueDate2,"","");
            // Column index 10 is the eleventh grid column, so the grid must define at least eleven
            // columns. That column and both add links are hidden for nUserPower "0".
            if (Session["nUserPower"].ToString() == "0")
            { hlkAdd.Visible = false; hlkAdd2.Visible = false; DataGrid.Columns[10].Visible = false; }
            else { hlkAdd.Visible = true; hlkAdd2.Visible = true; DataGrid.Columns[10].Visible = true; }
            DataGrid.DataSource = ds.Tables[0]; DataGrid.DataBind();
        }

        #region Web Form Designer generated code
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

        protected void btnOK_Click(object sender, System.EventArgs e)
        {
            // Re-runs the query with the current filter values.
            Show_Table();
        }

        protected void btnOutput_Click(object sender, System.EventArgs e)
        {
            int iReturn = 0;
            string filename = "归类码清单";
            string worksheetname = "Sheet1";
            if (iReturn == 1)
            {
            }
            else
            {
            }
        }

        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            // Goes to index.aspx rather than to a return URL stored in session.
            Response.Redirect("index.aspx");
        }

        protected void calIssueDate1_SelectionChanged(object sender, System.EventArgs e)
        {
            // Writes the picked date as yyyy-MM-dd and hides the calendar until its button is
            // pressed again.
            txtIssueDate1.Text = calIssueDate1.SelectedDate.ToString("yyyy-MM-dd");
            calIssueDate1.Visible = false;
        }

        protected void btnSelect1_Click(object sender, System.EventArgs e)
        {
            // Text that is not a valid date makes Convert.ToDateTime throw before the calendar is
            // shown.
            calIssueDate1.SelectedDate = Convert.ToDateTime(txtIssueDate1.Text.ToString());
            calIssueDate1.Visible = true;
        }

        protected void calIssueDate2_SelectionChanged(object sender, System.EventArgs e)
        {
            // Sets the end date of the range in the same way and hides the second calendar.
            txtIssueDate2.Text = calIssueDate2.SelectedDate.ToString("yyyy-MM-dd");
            calIssueDate2.Visible = false;
        }

        protected void btnSelect2_Click(object sender, System.EventArgs e)
        {
            // The end-date box must also hold a parseable date, or the calendar never opens.
            calIssueDate2.SelectedDate = Convert.ToDateTime(txtIssueDate2.Text.ToString());
            calIssueDate2.Visible = true;
        }
    }
}
