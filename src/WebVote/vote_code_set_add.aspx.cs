/*
 * Adds one entry to a code table whose name comes from Session["tTable"]. Page_Load requires
 * jusername, copies building and building code from session into the text boxes, and sets the
 * title from tCodeName on first load. btnOK derives an index code from the name through clsSpell,
 * inserts the row, and returns to the stored address on success.
 */
namespace WebVote.WebVote
{
    using System;
    using System.Web.UI.WebControls;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using WebVote;
    ///
    /// vote_code_set_add 的摘要说明。
    ///
    public class vote_code_set_add : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.Button btnReturn2;
        protected System.Web.UI.HtmlControls.HtmlTable TABLE1;
        protected System.Web.UI.WebControls.Label lblBuilding;
        protected System.Web.UI.WebControls.TextBox txtBuilding;
        protected System.Web.UI.WebControls.TextBox txtBuildingCode;
        protected System.Web.UI.WebControls.Label lblCode;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.Button btnOK;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.HtmlControls.HtmlTable TABLE2;
        protected System.Web.UI.WebControls.HyperLink HyperLink2;
        protected System.Web.UI.WebControls.Button Button1;

        public int AddResult;
        public int result;

        public WebClassOne.AboutSpell clsSpell = new WebClassOne.AboutSpell();
        public WebClassOne.AboutVote vote = new WebClassOne.AboutVote();


        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (Session["jusername"] == null)
            {
                Response.Redirect("login.aspx");
            }
            else
            {
                // Runs on postbacks too, before btnOK_Click, so the insert always uses the
                // session's building and code.
                txtBuilding.Text = Session["Building"].ToString ();
                txtBuildingCode.Text = Session["BuildingCode"].ToString();
                if (!IsPostBack)
                {
                    string sCodeName = Session["tCodeName"].ToString();
                    lblTitle.Text = sCodeName + "--新增";

                }
                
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

        protected void btnOK_Click(object sender, System.EventArgs e)
        {
            // The building code is upper-cased before use.
            string sBuildingCode = txtBuildingCode.Text.ToString().ToUpper();
            string sBuilding = txtBuilding.Text.ToString();
            string sName = txtName.Text.ToString();
            string sCode = txtCode.Text.ToString();
            string sTable=   Session["tTable"].ToString();
            // Computed before the name checks and upper-cased.
            string sCodeIndex = clsSpell.IndexCode(sName).ToUpper();
            #region
            // An empty name does nothing; a name of only spaces shows the prompt; any other name
            // is inserted.
            if (sName != "" )
            {
                if (sName.TrimEnd() == "")
                {
                    Label6.Text = "请输入名称";
                }
                else
                {
                    AddResult =vote.CodeList_Insert(sTable, sCode, sName, sCodeIndex,sBuilding);
                    // 1 means the row was inserted; any other value sends the user to login.
                    if (AddResult == 1)
                    {
                        Label6.Text = "文件添加成功，";
                        string backurl = Session["vote_code_set_add_RetURL"].ToString();
                        Response.Redirect(backurl);
                    }     
                    else
                    {
                        Response.Redirect("login.aspx");
                    }
                }
            }
            #endregion
        }      
        /// <summary>
        /// Leaves without saving, through the same stored return address.
        /// </summary>
        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            string backurl = Session["vote_code_set_add_RetURL"].ToString();
            Response.Redirect(backurl);
        }
    }

}
