/*
 * Login control that tries two kinds of account in turn. It first checks the operator table with a
 * shortened MD5 hash of the password plus the current time, and on a single match loads the
 * operator's row into session. Otherwise it looks up the name and the plain password as an owner
 * through Owner_Detail. Both successful paths fill the same session keys, among them jusername,
 * nUserPower, bManager, Building and BuildingCode, which other pages read, and then redirect to
 * login_RetURL.
 */
using System;
using System.Data;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Web.Security;
using WebClassOne;

namespace WebVote.WebData
{
    public  partial  class UserLogin : System.Web.UI.UserControl
    {
        public AboutLogin login = new AboutLogin();
        public AboutVote vote = new AboutVote();

        protected string pass1;
        protected string pass2;
        public string  urllastlnk;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Reset on every load, so a successful login always goes to index.aspx.
            Session["login_RetURL"] = "index.aspx";
            if (!this.Page.IsPostBack)
            {
                // Enter in either box clicks the login button by its client id, which depends on
                // this control being placed with the id UserLogin1.
                username.Attributes["onkeydown"] = "if (event.keyCode==13){document.all.UserLogin1_LoginHavier.click();return false;}";
                password.Attributes["onkeydown"] = "if (event.keyCode==13){document.all.UserLogin1_LoginHavier.click();return false;}";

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

        //因此，使用MD5算法对存储在tUser表中的密码进行加密后存储，
        //用户输入的密码要先进行MD5加密再同数据库中存储的古加密后的密码
        //进行匹配，才能判断是否合法用户。
        protected void LoginHavier_Click(object sender, System.EventArgs e)
        {
            // The MD5 hash of the trimmed password as a 32-character hex string.
            pass1 = System.Web.Security.FormsAuthentication.HashPasswordForStoringInConfigFile(password.Text.Trim(), "MD5");
            // Keeps the middle 16 characters: Substring(8, 32 - 16) takes characters 8 through 23,
            // dropping 8 at each end.
            pass2 = pass1.Substring(8, pass1.Length - 16);
            // The current time in yyyy-MM-dd HH:mm:ss form, sent with the name and hash.
            string qihuiDate = System.Convert.ToDateTime(DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss");

            // Single quotes in the name are doubled, so "a'b" is sent as "a''b"; UsernameDet below
            // gets the name without this doubling.
            int count = login.UsernameCount(username.Text.Trim().Replace("'", "''"), pass2, qihuiDate);

            string myDistrict = "";

            // Only a count of exactly 1 counts as an operator login; 0 or several matches fall
            // through to the owner lookup.
            if (count == 1)
            {
                int CookieDateInt = System.Convert.ToInt32(CookieDate.SelectedValue.ToString());
                CookieDateInt = 0;
                if (CookieDateInt != 0)
                {
                    /*这里就是验证用户信息 */

                    DataSet ds1 = new DataSet();
                    ds1 = login.UsernameDet(username.Text.Trim(), "tUser");
                    Session["jusername"] = ds1.Tables[0].Rows[0]["tUserName"].ToString();
                    Session["note"] = ds1.Tables["tUser"].Rows[0]["tNote"].ToString();
                    Session["nUserPower"] = ds1.Tables[0].Rows[0]["nUserPower"].ToString();

                    Session["tUserWebModel"] = ds1.Tables[0].Rows[0]["tUserWebModel"].ToString();
                    Session["BuildingCode"] = ds1.Tables[0].Rows[0]["tBuildingCode"].ToString();
                    Session["Building"] = ds1.Tables[0].Rows[0]["tBuilding"].ToString();
                    Session["bManager"] = "-1";

                    myDistrict = ds1.Tables[0].Rows[0]["tUserDistrict"].ToString();

                }
                else
                {
                    /*这里就是验证用户信息 */
                    DataSet ds1 = new DataSet();
                    // Operators get bManager "-1", which doc_view treats as allowed to see
                    // document pictures.
                    ds1 = login.UsernameDet(username.Text.Trim(), "tUser");
                    // If this query finds no row, no session values are set, but the redirect
                    // below still happens.
                    if (ds1.Tables["tUser"].Rows.Count != 0)
                    {
                        Session["jusername"] = ds1.Tables["tUser"].Rows[0]["tUserName"].ToString();
                        Session["note"] = ds1.Tables["tUser"].Rows[0]["tNote"].ToString();
                        Session["tUserDistrict"] = ds1.Tables["tUser"].Rows[0]["tUserDistrict"].ToString();
                        Session["tUserTrade"] = ds1.Tables["tUser"].Rows[0]["tUserTrade"].ToString();
                        Session["nUserPower"] = ds1.Tables["tUser"].Rows[0]["nUserPower"].ToString();

                        Session["tUserWebModel"] = ds1.Tables[0].Rows[0]["tUserWebModel"].ToString();
                        Session["BuildingCode"] = ds1.Tables[0].Rows[0]["tBuildingCode"].ToString();
                        Session["Building"] = ds1.Tables[0].Rows[0]["tBuilding"].ToString();

                        Session["bManager"] = "-1";
                    }
                }


                // Both the operator and the owner path end with this redirect once the session is
                // filled.
                string retUrl = Session["login_RetURL"].ToString();
                Response.Redirect(retUrl);
            }
            else
            {
                //业主
                //密码不做CharEncode(password.Text.Trim())的处理 ,因为导入促进必须原样保存;取Owner_Detail(password.Text.Trim())直接比较
                pass1 = password.Text.Trim();
                DataSet ds1 = new DataSet();
                // Owners are matched on the plain trimmed password, not a hash.
                ds1 = vote.Owner_Detail("tUser", username.Text.Trim(), pass1);
                if (ds1.Tables["tUser"].Rows.Count != 0)
                {
                    Session["jusername"] = ds1.Tables["tUser"].Rows[0]["tName"].ToString();
                    Session["note"] = "";
                    Session["tUserDistrict"] = "";
                    Session["tUserTrade"] = "";
                    // Owners of this kind get power "0" and bManager "0", which doc_view reads as
                    // not allowed to see pictures; other owners take both values from their row.
                    if (ds1.Tables["tUser"].Rows[0]["tKind"].ToString() == "物业")
                    {
                        Session["nUserPower"] = "0";
                        
                        Session["bManager"] = "0";
                    }
                    else
                    {
                        Session["nUserPower"] = ds1.Tables["tUser"].Rows[0]["nUserPower"].ToString();

                        Session["bManager"] = ds1.Tables["tUser"].Rows[0]["bManager"].ToString();
                    }

                    // Every owner gets this fixed web model, with empty district, trade and note.
                    Session["tUserWebModel"] = "业委会信息管理";
                    Session["BuildingCode"] = ds1.Tables[0].Rows[0]["tBuildingCode"].ToString();
                    Session["Building"] = ds1.Tables[0].Rows[0]["tBuilding"].ToString();

                    string retUrl = Session["login_RetURL"].ToString();
                    Response.Redirect(retUrl);
                }
                else
                {
                    // Neither lookup matched, so the user is sent back to the login page.
                    Response.Redirect("logine.aspx");
                }


            }
        }

        protected void CookieDate_SelectedIndexChanged(object sender, System.EventArgs e)
        {

        }

        protected void username_TextChanged(object sender, System.EventArgs e)
        {

        }



    }
}
