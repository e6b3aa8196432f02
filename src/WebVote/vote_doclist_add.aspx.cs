/*
 * Adds a document entry for the current building from an admin form. Page_Load sends users without
 * a jusername session entry to login and refreshes the building fields from session on every
 * request. On first load only, it also fills the class list and the default dates. btnUpload_Click
 * saves a chosen file into the building's document folder and pre-fills the name and path boxes;
 * btnOK_Click then reads those boxes, the dropdown flags and the dates, and inserts the row
 * through AboutVote. Each date button opens its calendar, and choosing a day writes it back to the
 * matching text box.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data; 
using System.Data.SqlClient;

using WebClassOne;

namespace WebVote.WebVote
{
    public class vote_doclist_add : System.Web.UI.Page
    {
        protected HtmlForm Form1;
        protected HtmlTable TABLE1;
        protected Label lblBuilding;
        protected TextBox txtBuilding;
        protected TextBox txtBuildingCode;
        protected Label lblClass;
        protected DropDownList ddlClass;
        protected Label lblDisp;
        protected DropDownList ddlDisp;
        protected Label lblVote;
        protected DropDownList ddlVote;
        protected Label lblManager;
        protected DropDownList ddlManager;
        protected Label lblFileName;
        protected TextBox txtFileName;
        protected Label lblFilePath;
        protected TextBox txtFilePath;
        protected FileUpload fileUpload;
        protected Button btnUpload;
        protected Literal literal;
        protected Label lblCurrentDate;
        protected TextBox txtCurrentDate;
        protected Label lblIssueDate;
        protected TextBox txtIssueDate;
        protected Button btnIssueDateSelect;
        protected Calendar calIssueDate;
        protected Label lblDeadLine;
        protected TextBox txtDeadLine;
        protected Button btnDeadLineSelect;
        protected Calendar calDeadLine;
        protected Button btnOK;
        protected Label Label6;
        protected HtmlTable TABLE2;
        protected HyperLink HyperLink2;
        protected HyperLink HyperLink1;

        public AboutSpell clsSpell = new AboutSpell();
        public AboutVote vote = new AboutVote();

        public int AddResult = 0;
        public int result = 0;

        protected void Page_Load(System.Object sender, EventArgs e)
        {

            // Response.Redirect ends the request here by default, so the else branch runs only for
            // a logged-in session.
            if (Session["jusername"] == null)
            {
                Response.Redirect("login.aspx");
            }
            else
            {
                txtBuilding.Text = Session["Building"].ToString();
                txtBuildingCode.Text = Session["BuildingCode"].ToString();                
                if (!Page.IsPostBack)
                {
                    DataSet ds = new DataSet();
                    ds=vote.Class_List(txtBuildingCode.Text.ToString());
                    // Class names from the tName column serve as both text and value, so the
                    // stored class is the name itself.
                    ddlClass.DataSource = ds.Tables[0].DefaultView;
                    ddlClass.DataTextField = ds.Tables[0].Columns["tName"].ToString();
                    ddlClass.DataValueField = ds.Tables[0].Columns["tName"].ToString();
                    ddlClass.DataBind();
                    ds.Dispose();

                    txtIssueDate.Text = System.Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");
                    // The deadline defaults to 20 days after today; the issue and current dates
                    // default to today.
                    txtDeadLine.Text = System.Convert.ToDateTime(DateTime.Now).AddDays(20).ToString("yyyy-MM-dd");
                    txtCurrentDate.Text = System.Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");
                }
            }
        }

        /// <summary>
        /// InitializeComponent runs before base.OnInit, so any wiring added there is in place
        /// before the base page initialises.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    

        }
        protected void btnOK_Click(object sender, EventArgs e)
        {
            
            string building_code = txtBuildingCode.Text.ToString().ToUpper();
            string building = txtBuilding.Text.ToString();
            string filename= txtFileName.Text.ToString();
            string filepath = txtFilePath.Text.ToString();
            // SelectedItem is null when a list has no items, so each of these reads needs a
            // populated dropdown.
            string doc_class = ddlClass.SelectedItem.Value.ToString();
            string disp = ddlDisp.SelectedItem.Value.ToString();
            // The display, vote and manager dropdowns share one mapping: 1 is stored as -1, 2 as
            // 0, and any other value passes through unchanged.
            switch (disp)
            {
                case "1":
                    disp = "-1";
                    break;
                case "2":
                    disp = "0";
                    break;
                default:
                    break;
            }
            string vote = ddlVote.SelectedItem.Value.ToString();
            switch (vote)
            {
                case "1":
                    vote = "-1";
                    break;
                case "2":
                    vote = "0";
                    break;
                default:
                    break;
            }
            string director = ddlManager.SelectedItem.Value.ToString();
            switch (director)
            {
                case "1":
                    director = "-1";
                    break;
                case "2":
                    director = "0";
                    break;
                default:
                    break;
            }
            string issue_date = txtIssueDate.Text.ToString();
            string deadline = txtDeadLine.Text.ToString();
            // current_date and oper_date come from the clock and not from txtCurrentDate, so that
            // box only displays the date.
            string current_date= System.Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");
            string oper = Session["jusername"].ToString();
            string oper_date = System.Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd");
            // An empty name skips the insert with no message; a name made only of spaces is caught
            // by the next check.
            if (filename != "")
            {
                // TrimEnd means a name of only spaces is refused, while a name with leading spaces
                // still passes with those spaces kept.
                if (filename.TrimEnd() == "")
                {
                    this.Label6.Text = "请输入文件名";
                    return;
                }
                AddResult = this.vote.DocList_Insert(filename, filepath, doc_class, disp, vote,issue_date,deadline,current_date, building_code, building,director,oper,oper_date);
                // Any result other than 1 sends the user to the login page instead of showing an
                // error.
                if (AddResult == 1)
                {
                    this.Label6.Text = "文件添加成功，";
                    Response.Redirect("vote_doclist.aspx");
                }
                else
                {
                    Response.Redirect("login.aspx");
                }
            }

        }

        protected void btnIssueDateSelect_Click(object sender, EventArgs e)
        {
       
            // The text box must hold a date that parses, or Convert.ToDateTime throws before the
            // calendar opens.
            calIssueDate.SelectedDate = System.Convert.ToDateTime(txtIssueDate.Text.ToString());
            calIssueDate.Visible = true;
        }

        protected void calIssueDate_SelectionChanged(object sender, EventArgs e)
        {
            // Choosing a day writes it back in yyyy-MM-dd form and hides the calendar again.
            txtIssueDate.Text = calIssueDate.SelectedDate.ToString("yyyy-MM-dd");
            calIssueDate.Visible = false;
        }

        protected void btnDeadLineSelect_Click(object sender, EventArgs e)
        {
            // Same pairing as the issue date: the deadline box must parse as a date before its
            // calendar opens.
            calDeadLine.SelectedDate = System.Convert.ToDateTime(txtDeadLine.Text.ToString());
            calDeadLine.Visible = true;
        }

        protected void calDeadLine_SelectionChanged(object sender, EventArgs e)
        {
            txtDeadLine.Text = calDeadLine.SelectedDate.ToString("yyyy-MM-dd");
            calDeadLine.Visible = false;
        }

        protected void btnUpload_Click(object sender, EventArgs e)
        {
            // 以下开始上传文件
            if (fileUpload.HasFile)
            {
                // The MapPath result is replaced on the next line; the configured docPath plus the
                // building name is the folder actually used.
                string path = Server.MapPath("~/temp/");   //物理路径，这个地址不会在浏览器中显示的            
                 path = System.Configuration.ConfigurationSettings.AppSettings["WebVote.docPath"] + txtBuilding.Text.ToString();     //发布
                if (!System.IO.Directory.Exists(path))
                {
                    System.IO.Directory.CreateDirectory(path);
                }
                // GetFileName drops any client folder part before the name is joined to the
                // building folder with a slash.
                path = path+"/" + System.IO.Path.GetFileName(fileUpload.FileName);   //物理路径+客户端文件名字 
                string filepath=fileUpload.FileName;
                // .xlsx is removed before .xls, so plan.xlsx becomes plan rather than planx; each
                // listed extension is removed wherever it occurs in the name.
                filepath = filepath.Replace(".pdf", "").Replace(".docx", "").Replace(".xlsx", "").Replace(".xls", "");
                txtFileName.Text = filepath;                
                // SaveAs replaces any file of the same name already in the folder.
                fileUpload.SaveAs(path);
                // The full server path goes into txtFilePath, and btnOK_Click stores it as the
                // document path.
                txtFilePath.Text = path;
//以下为上传后的连接
                //保存成功后就给个超链接方便用户直接浏览
                //  远处 + temp/  + 客户端文件名字
                literal.Text = String.Format("<a href='temp/{0}'>temp{0}</a>", fileUpload.FileName);              //文档临时存放路径
            }
        }

        protected void ddlVote_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Only the vote value 1 shows the deadline picker button; every other value hides it.
            if (ddlVote.SelectedValue == "1")
                btnDeadLineSelect.Visible = true;
            else
                btnDeadLineSelect.Visible = false;

        }

    }
}
