/*
 * Edits one code entry, its code and name, in the table named by Session["tTable"]. The page needs
 * a logged-in Session. It loads the entry by the query-string id, keeps that id in txtId for the
 * save postback, and on save passes an index code built from the name by clsSpell. A successful
 * update returns to a URL stored in Session; any other result goes to the login page.
 */
using System;
using System.Data;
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
    /// vote_code_set_edit 的摘要说明。
    /// </summary>	
    public class vote_code_set_edit : System.Web.UI.Page
    {
        public int AddResult = 0;
        public int result = 0;       //是否有数据
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.Button Button1;

        protected System.Web.UI.HtmlControls.HtmlTable TABLE1;
        protected System.Web.UI.WebControls.Label lblBuilding;
        protected System.Web.UI.WebControls.TextBox txtBuilding;
        protected System.Web.UI.WebControls.TextBox txtBuildingCode;
        protected System.Web.UI.WebControls.Label lblCode;
        protected System.Web.UI.WebControls.TextBox txtCode;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.TextBox txtName;
        //定义一个下面使用的方法对象
        public AboutSpell clsSpell = new AboutSpell();
        public AboutVote vote = new AboutVote();
        protected System.Web.UI.WebControls.TextBox txtId;
        protected System.Web.UI.WebControls.Button btnOK;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.HtmlControls.HtmlTable TABLE2;
        protected System.Web.UI.WebControls.HyperLink HyperLink2;
        protected System.Web.UI.WebControls.Button btnReturn2;

        /// <summary>
        /// Without the login key in Session the request goes to the login page. Building fields are
        /// refilled from Session on every request, postbacks too, so the saved building always
        /// follows the Session.
        /// </summary>
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (Session["jusername"] == null)
            {
                Response.Redirect("login.aspx");
            }
            else
            {
                //传递Session的变量
                txtBuilding.Text = Session["Building"].ToString();
                txtBuildingCode.Text = Session["BuildingCode"].ToString();

                if (!IsPostBack)
                {
                    // The id also goes into txtId, because the save postback has no other place to
                    // read it from.
                    string iId = Convert.ToString(Request.QueryString["id"]);

                    string sTable = Session["tTable"].ToString();
                    string sCodeName = Session["tCodeName"].ToString();
                    // Session["tCodeName"] becomes the page title, followed by an "edit" suffix.
                    lblTitle.Text = sCodeName + "--编辑";

                    DataSet ds = new DataSet();
                    ds = vote.Code_List_iId(sTable, iId);

                    txtId.Text = iId;

                    txtCode.Text = ds.Tables[0].Rows[0]["tCode"].ToString();
                    txtName.Text = ds.Tables[0].Rows[0]["tName"].ToString();
                }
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

        protected void btnOK_Click(object sender, System.EventArgs e)
        {
            string sBuildingCode = txtBuildingCode.Text.ToString().ToUpper();
            string sBuilding = txtBuilding.Text.ToString();
            string sName = txtName.Text.ToString();
            string sCode = txtCode.Text.ToString();
            string sTable = Session["tTable"].ToString();
            // The index code is built from the entered name and upper-cased before the name is
            // checked.
            string sIndexCode = clsSpell.IndexCode(sName).ToUpper();
            string iId = txtId.Text.ToString();

            // An empty name does nothing at all. A name made only of spaces shows a prompt.
            if (sName != "")
            {
                if (sName.TrimEnd() == "")
                {
                    Label6.Text = "请输入名称";
                }
                else
                {
                    // Only a result of exactly 1 counts as success. Any other count sends the user
                    // to the login page.
                    AddResult = vote.CodeList_Update(sTable, sCode, sName, sIndexCode, sBuilding, iId);

                    if (AddResult == 1)
                    {
                        Label6.Text = "代码编辑成功，";
                        string strRetURL = Session["vote_code_set_edit_RetURL"].ToString();
                        Response.Redirect(strRetURL);
                    }
                    else
                    {
                        Response.Redirect("login.aspx");
                    }
                }
            }
        }

        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            // Goes back to the URL stored under the add page's return key.
            string strRetURL = Session["vote_code_set_add_RetURL"].ToString();
            Response.Redirect(strRetURL);
        }
    }
}
