/*
 * Lets a logged-in admin edit one operator account. On first load it fills the building dropdown
 * and the web-module checklist from lookup tables. It then loads the user row named by the
 * query-string id and copies its columns into the form; anyone but the system administrator is
 * sent to login unless the row's district text contains their login name. On save, the checked
 * modules are joined into a comma list, and the stored password hash is either kept or recomputed
 * from a new password. The row is written through EditWebUser, and each save button then redirects
 * to the user list, rights page or region page.
 */
namespace WebVote.AboutAdmin.AdminUser
{
    using System;
    using System.Data;
    using System.Web;
    using System.Web.UI.WebControls;
    using System.Web.UI.HtmlControls;
    using System.Web.UI;
    using System.Web.Security;
    using WebVote;

    /// <summary>
    ///		admin_User_edit 的摘要说明。
    /// </summary>
    public class admin_User_edit : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlTable TABLE1;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label tUserName;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.WebControls.TextBox tPassword;
        protected System.Web.UI.WebControls.Label Label7;
        protected System.Web.UI.WebControls.Label Label11;
        protected System.Web.UI.WebControls.TextBox tPasswordTip;
        protected System.Web.UI.WebControls.Label Label4;
        protected System.Web.UI.WebControls.TextBox txtNote;
        protected System.Web.UI.WebControls.Label Label3;
        protected System.Web.UI.WebControls.TextBox tUserEmail;
        protected System.Web.UI.WebControls.Label Label9;
        protected System.Web.UI.WebControls.TextBox tMobile;
        protected System.Web.UI.WebControls.RequiredFieldValidator Requiredfieldvalidator1;
        protected System.Web.UI.WebControls.Label Label8;
        protected System.Web.UI.WebControls.DropDownList nUserPower;
        protected System.Web.UI.WebControls.Label Label10;
        protected System.Web.UI.WebControls.RadioButtonList rblIsValid;
        protected System.Web.UI.WebControls.Label lblWebModelRight;
        protected System.Web.UI.WebControls.CheckBoxList WebModelList;
        protected System.Web.UI.WebControls.Label lblBuilding;
        protected System.Web.UI.WebControls.DropDownList ddlBuilding;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Label lblDistrictList;
        protected System.Web.UI.WebControls.Label lblTradeList;
        /// <summary>
        /// eid and eword hold the user id and stored password hash read at load; as label text they
        /// persist across postbacks, so Save_WebUser can read them.
        /// </summary>
        protected System.Web.UI.WebControls.Label eid;
        protected System.Web.UI.WebControls.Label eword;
        protected System.Web.UI.HtmlControls.HtmlTable TABLE2;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.HyperLink HyperLink2;
        protected System.Web.UI.WebControls.HyperLink HyperLink1;
       
        /// <summary>
        /// recoredit reads and writes user rows and the module list; vote below supplies the
        /// building list and building codes.
        /// </summary>
        public WebClassOne.AboutUserN recoredit = new WebClassOne.AboutUserN();
        

        public WebClassOne.AboutVote vote = new WebClassOne.AboutVote();
      

      

        protected void Page_Load(object sender, System.EventArgs e)
        {//操作员权限设定必须指定具体的楼盘，以免建立棋盘时找不到指定的楼盘，0---总部，2--楼盘操作员
            // Only the presence of loginname is checked here; a missing value redirects to the
            // login page.
            if (Session["loginname"] != null)//1--管理员，2--操作员
            {
             }
            else
            {
                Response.Redirect("../logine.aspx");
            }           
            if (!IsPostBack)
            {
               
                DataSet ds2 = new DataSet();
                // tName is used as both text and value, so the building is later selected and
                // saved by its name, not by an id.
                ds2 = vote.Building_List("tBuilding");
                ddlBuilding.DataSource = ds2.Tables[0].DefaultView;
                ddlBuilding.DataTextField = ds2.Tables[0].Columns["tName"].ToString();
                ddlBuilding.DataValueField = ds2.Tables[0].Columns["tName"].ToString();
                ddlBuilding.DataBind();
                ds2.Dispose();
                
                DataSet ds = new DataSet();

                ds = recoredit.UserEdit(Convert.ToInt32(Request.QueryString["id"]), "tUser");
                //同列表:系统管理员可改全部,其他管理员只改区域权限含其名的操作员
                if (Session["loginname"].ToString() != "系统管理员" && ds.Tables[0].Rows[0]["tUserDistrict"].ToString().IndexOf(Session["loginname"].ToString()) < 0)
                {
                    Response.Redirect("../logine.aspx");
                }
                // Columns are read partly by position: 0 is the id, 1 the user name, 2 the stored
                // hash, 3 the email, 4 the mobile number and 6 the power level; the rest are read
                // by name.
                eid.Text = ds.Tables[0].Rows[0][0].ToString();
                eword.Text = ds.Tables[0].Rows[0][2].ToString();
                tUserName.Text = ds.Tables[0].Rows[0][1].ToString();
                // The password box starts empty; leaving it empty on save keeps the hash held in
                // eword.
                tPassword.Text = "";           
                tPasswordTip.Text = ds.Tables[0].Rows[0]["tPasswordTip"].ToString();
                tUserEmail.Text = ds.Tables[0].Rows[0][3].ToString();

                tMobile.Text = ds.Tables[0].Rows[0][4].ToString();
                txtNote.Text = ds.Tables[0].Rows[0]["tNote"].ToString();
                ddlBuilding.SelectedValue = ds.Tables[0].Rows[0]["tBuilding"].ToString();
                rblIsValid.SelectedValue = ds.Tables[0].Rows[0]["bIsValid"].ToString();
                // Picks the power item whose value equals column 6; if several match, the last one
                // wins, and if none match, the default selection stays.
                for (int i = 0; i <= nUserPower.Items.Count - 1; i++)
                {
                    if (nUserPower.Items[i].Value == ds.Tables[0].Rows[0][6].ToString())
                        nUserPower.SelectedIndex = i;
                }

                ////网站模块权限 复选框列表
                DataSet ds3 = new DataSet();
                ds3 = recoredit.WebModelList("tWebModel");
                WebModelList.DataSource = ds3.Tables[0].DefaultView;
                WebModelList.DataTextField = ds3.Tables[0].Columns["tName"].ToString();
                WebModelList.DataValueField = ds3.Tables[0].Columns["tName"].ToString();
                WebModelList.DataBind();

                // tUserWebModel holds the saved module names; an item is checked when its value
                // occurs anywhere in that string.
                string sUserWebModel = ds.Tables[0].Rows[0]["tUserWebModel"].ToString();
                for (int i = 0; i <= WebModelList.Items.Count - 1; i++)
                {
                    int k = sUserWebModel.IndexOf(WebModelList.Items[i].Value);
                    if (k >= 0)
                        WebModelList.Items[i].Selected = true;
                }
                
            }
        }

       
        #region Web Form Designer generated code
        /// <summary>
        /// Designer wiring runs before base.OnInit so that handlers are attached before the page's
        /// Init event fires.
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
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    

        }
        #endregion

        /// <summary>
        /// Saves, then returns to the user list.
        /// </summary>
        protected void Button1_Click(object sender, EventArgs e)
        {
            Save_WebUser();
            Response.Redirect("./admin_User.aspx");
            
        }
        private void Save_WebUser()
        {
            string UserWebModel = "";
            // Collects checked module names with a trailing comma each, so modules A and B give
            // "A,B,".
            for (int i = 0; i < WebModelList.Items.Count; i++)
            {
                if (WebModelList.Items[i].Selected)
                {
                    UserWebModel = UserWebModel + WebModelList.Items[i].Value + ",";
                }
            }
            // Drops the final comma, so "A,B," becomes "A,B"; with nothing checked the string
            // stays "" and no substring is taken.
            int lens = UserWebModel.Length;
            if (lens != 0)
                UserWebModel = UserWebModel.Substring(0, lens - 1);
            string md5word, md5password;
            int result;
            string sbuilding = ddlBuilding.SelectedValue.ToString();
            // The building code is looked up by the selected building name and saved along with
            // it.
            string sCode = vote.Get_Building_Code(sbuilding);            
            if (tPassword.Text.Trim() == "")
            {
                md5word = eword.Text.Trim();
                // Keeps the middle of the hash by dropping 8 characters at each end; a
                // 32-character MD5 hex string gives characters 8 to 23, 16 in all. The stored hash
                // must be at least 16 characters long or Substring throws.
                md5password = md5word.Substring(8, md5word.Length - 16);
            }
            else
            {
                string plainword = tPassword.Text.Trim();//重新输入密码
                // HashPasswordForStoringInConfigFile with "MD5" returns 32 upper-case hex
                // characters, and the same middle cut is applied to them below.
                md5word = FormsAuthentication.HashPasswordForStoringInConfigFile(plainword, "MD5");
                md5password = md5word.Substring(8, md5word.Length - 16);
            }
            result = recoredit.EditWebUser(tUserName.Text.Trim(), md5word, md5password,
                tPasswordTip.Text.Trim(), tUserEmail.Text.Trim(),txtNote.Text.Trim(),tMobile.Text.Trim(),
                Convert.ToInt32(nUserPower.SelectedValue.Trim()),Convert.ToInt32(eid.Text.Trim()),
                   Convert.ToInt32(rblIsValid.SelectedValue), "", UserWebModel, sCode, sbuilding);
            // A return of 1 means the row was updated; any other value redirects to login, and
            // because that Redirect ends the request, the caller's own redirect is never reached.
            if (result == 1)
            {
                Label6.Text = "操作员编辑成功，";
            }
            else
            {
                Response.Redirect("../login.aspx");
            }

        }

        /// <summary>
        /// Saves first, so the rights page opens with current data; model=cp is passed through to
        /// it.
        /// </summary>
        protected void btnRight_Click(object sender, EventArgs e)
        {
            Save_WebUser();
            Response.Redirect("./admin_User_right.aspx?id=" + eid.Text.ToString()+"&model=cp");
        }

        protected void btnRight2_Click(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Saves first, then opens the region page for the same user id.
        /// </summary>
        protected void btnRegion_Click(object sender, EventArgs e)
        {
            Save_WebUser();
            Response.Redirect("./admin_User_region.aspx?id=" + eid.Text.ToString());
        }


 
 
    }
}
