/*
 * Serves the mobile main menu after working out which owner is signed in. On first load, Page_Load
 * takes the owner id from the query string when it matches the session; otherwise it uses the
 * session or the VoteOwnerCook cookie. Users with no usable id or no owner record are sent to
 * vote_login_h5.aspx. Otherwise the page fills session keys, the title, the four menu buttons and
 * the two phone links from the owner and building records. Each menu button handler sends the
 * owner to vote_index_h5.aspx with its own class value.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using Microsoft.Win32;
using System.Net.Mail;

using WebClassOne;

namespace WebVote.MobileVote
{
    /// <summary>
    /// vote_main_h5 的摘要说明。
    /// </summary>
    public partial class vote_main_h5 : System.Web.UI.Page
    {
        /// <summary>
        /// Besides the lookups, this object's sProperty value decides below whether the fourth menu
        /// button is shown.
        /// </summary>
        public AboutVote vote = new AboutVote();

        protected string indexTitle;

        public string menus = "";
        public string shome = "";
        public string sOwnerId = "0";
        /// <summary>
        /// Holds the code query value while redirecting to login, and later the owner's building
        /// code.
        /// </summary>
        public string sCode = "01";
        public string sName = "";
        public string sNickName = "";
        public string sMobile = "";

        public string sUserPower = "";

        protected void Page_Load(object sender, System.EventArgs e)
        {

            // Runs on every request and records this page as the return target for the pages it
            // links to; vote_main_h5 is the key other pages read for their return-to-main buttons.
            Session["vote_login_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["vote_index_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["vote_parkfee_query_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["vote_building_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["repair_request_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["cp_list_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["vote_main_h5"] = Request.Url.AbsoluteUri.ToString();

           
            if (!this.Page.IsPostBack)
            {
                //判断是微信进入，还是QueryString进入
                    if (Request.QueryString["id"] != null && Request.QueryString["id"] == Convert.ToString(Session["OwnerId"]))   //地址里的业主号须是已登录的本人
                    {
                        // The query id is used only when it equals the session's OwnerId. The id
                        // is then also saved in the browser's localStorage through the emitted
                        // script.
                        sOwnerId = Request.QueryString["id"].ToString() ?? "";
                        ltlLocalStorage.Text = Get_SaveLocalStorage_Html(sOwnerId);
                    }
                    else
                    {
                        if (Session["OwnerId"] == null)
                        {
                            if (Request.Cookies["VoteOwnerCook"] != null)
                            {
                                // A visitor without a session is recognised from the cookie, and
                                // the id it yields is put back into the session.
                                sOwnerId = vote_login_h5.Get_CookOwnerId(Request.Cookies["VoteOwnerCook"]);
                                string sCook = "OwnerId =" + Request.Cookies["VoteOwnerCook"]["Ownerid"].ToString();
                                Session["OwnerId"] = sOwnerId;
                            }
                            else
                            {
                                // With neither a session nor a cookie, the id -1 goes on to the
                                // owner lookup below.
                                sOwnerId = "-1";
                                string sCook = "OwnerId =" + sOwnerId;
                            }

                        }
                        else if (Session["OwnerId"] != null)
                        {
                            sOwnerId = Session["OwnerId"].ToString();

                            // An empty session id sends the user to login, passing the code query
                            // value along.
                            if (sOwnerId == "")
                            {
                                //新登记提交调用;
                                sCode = Request.QueryString["code"] ?? "";
                                // Response.Redirect ends the request here, so the owner lookup
                                // below does not run.
                                Response.Redirect("vote_login_h5.aspx?code=" + sCode);
                            }
                        }
                    }

                    DataSet myDS = vote.Owner_List("tOwner", sOwnerId);
                // No owner row for the id sends the user to login with the code value, and the
                // redirect ends the request.
                if (myDS.Tables[0].Rows.Count == 0)
                {
                    //新登记提交调用;
                    sCode = Request.QueryString["code"] ?? "";
                    Response.Redirect("vote_login_h5.aspx?code=" + sCode);
                }
                else
                {
                    sName = myDS.Tables[0].Rows[0]["tName"].ToString();
                    sNickName = myDS.Tables[0].Rows[0]["tNickName"].ToString();
                    sMobile = myDS.Tables[0].Rows[0]["tMobile"].ToString();

                    Session["OwnerId"] = sOwnerId;
                    Session["Name"] = sName;
                    Session["NickName"] = sNickName;
                    Session["Mobile"] = sMobile;
                    // sCode is reused to hold the building code, which also keys the building
                    // lookup further down.
                    sCode = myDS.Tables[0].Rows[0]["tBuildingCode"].ToString();
                    Session["BuildingCode"] = sCode;
                    string sBuilding = myDS.Tables[0].Rows[0]["tBuilding"].ToString();
                    Session["Building"] = sBuilding;

                    indexTitle = vote.Get_Building_Title(sBuilding);

                    // Only ImageButton22 depends on vote.sProperty: it is shown when the value is
                    // 业主 and hidden otherwise. The other three buttons are shown in both cases.
                    if (vote.sProperty == "业主")
                    {
                        ImageButton11.Visible = true;
                        ImageButton12.Visible = true;
                        ImageButton21.Visible = true;
                        ImageButton22.Visible = true;
                    }
                    else
                    {
                        ImageButton11.Visible = true;
                        ImageButton12.Visible = true;
                        ImageButton21.Visible = true;
                        ImageButton22.Visible = false;
                    }

                    lblTitle.Text = indexTitle;

                    ImageButton11.ImageUrl = "~/images/main11new.jpg";
                    ImageButton12.ImageUrl = "~/images/main12new2.jpg";
                    ImageButton21.ImageUrl = "~/images/main21new.jpg";
                    ImageButton22.ImageUrl = "~/images/main22.jpg";

                    // Expects a Building row for the code; row 0 is read without checking the
                    // count.
                    DataSet myDS1 = vote.Building_Detail("Building", sCode);
                    hlkTelephone.Text = "物业电话：" + myDS1.Tables[0].Rows[0]["tTelephone"].ToString();
                    hlkTelephone.NavigateUrl = "tel:" + myDS1.Tables[0].Rows[0]["tTelephone"].ToString();
                    hlkYWHPhone.Text = "业委会电话：" + myDS1.Tables[0].Rows[0]["tYWHPhone"].ToString();
                    hlkYWHPhone.NavigateUrl = "tel:" + myDS1.Tables[0].Rows[0]["tYWHPhone"].ToString();
                }

            }
        }

        /// <summary>
        /// Builds a script block that stores the owner id in localStorage under OwnerId and copies
        /// it into the element with id txtOwnerId. That element must exist when the script runs.
        /// The id is JavaScript-string encoded because it sits inside a quoted literal.
        /// </summary>
        public string Get_SaveLocalStorage_Html(string tOwnerId)
        {
            string sHtml = "";

            sHtml += "<script language=\"javascript\" type=\"text/javascript\">\n";
            sHtml += "var sOwnerId = '" + HttpUtility.JavaScriptStringEncode(tOwnerId) + "'; \n";
            sHtml += "localStorage.setItem('OwnerId', sOwnerId);\n";
            sHtml += "document.getElementById('txtOwnerId').value = localStorage.getItem('OwnerId')\n";
            sHtml += "</script>\n";

            return sHtml;
        }

        protected void ImageButton11_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            // Without a session owner, the response gets a script that tries to close the window
            // instead of navigating.
            if (Session["OwnerId"] == null) Response.Write("<script>window.opener=null;window.close();</script>");
            else
            {

                sOwnerId = Session["OwnerId"].ToString();
                // The class value, 11 here, is the only thing that differs between the four
                // handlers. The target URL also replaces the vote_login_h5_RetURL value that
                // Page_Load set.
                string sUrl1 = "vote_index_h5.aspx?id=" + sOwnerId + "&class=11";
                Session["vote_login_h5_RetURL"] = sUrl1;
                Response.Redirect(sUrl1);
            }
        }

        protected void ImageButton12_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (Session["OwnerId"] == null) Response.Write("<script>window.opener=null;window.close();</script>");
            else
            {
                sOwnerId = Session["OwnerId"].ToString();
                // Same as ImageButton11_Click, with class 12.
                string sUrl1 = "vote_index_h5.aspx?id=" + sOwnerId + "&class=12";
                Session["vote_login_h5_RetURL"] = sUrl1;
                Response.Redirect(sUrl1);
            }
        }

        protected void ImageButton21_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (Session["OwnerId"] == null) Response.Write("<script>window.opener=null;window.close();</script>");
            else
            {
                sOwnerId = Session["OwnerId"].ToString();
                // Same as ImageButton11_Click, with class 21.
                string sUrl1 = "vote_index_h5.aspx?id=" + sOwnerId + "&class=21";
                Session["vote_login_h5_RetURL"] = sUrl1;
                Response.Redirect(sUrl1);
            }
        }

        protected void ImageButton22_Click(object sender, System.Web.UI.ImageClickEventArgs e)
        {
            if (Session["OwnerId"] == null) Response.Write("<script>window.opener=null;window.close();</script>");
            else
            {
                sOwnerId = Session["OwnerId"].ToString();
                // Same as ImageButton11_Click, with class 22.
                string sUrl1 = "vote_index_h5.aspx?id=" + sOwnerId + "&class=22";
                Session["vote_login_h5_RetURL"] = sUrl1;
                Response.Redirect(sUrl1);
            }
        }
    }
}
