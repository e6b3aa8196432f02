/*
 * Builds the mobile home menu for a signed-in owner. Page_Load saves the current URL as the return
 * address for each child page, then resolves the owner id from the query string, session or an
 * overnight cookie. It loads that owner's row and copies the name, building and rights into
 * session; when no row is found it redirects to the login page. The rights string from
 * Get_UserPower, extended for the menu class, drives SetQuanXian, which prunes ListTreeView.
 * Render, GetChild1 or GetChild2 then turns the pruned tree into list markup in menus, chosen by
 * the param value, and the home-link markup in shome is rebuilt on every request.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Text;
using WebClassOne;

namespace WebVOTE.MobileVote
{
    public partial class vote_index_h5 : System.Web.UI.Page
    {
        public AboutVote vote = new AboutVote();
        public string menus = ""; //动态菜单
        public string shome = ""; //动态菜单
        public string sOwnerId = "0";
        public string sClass = "";
        public string sCode = "01";
        public string sName = "";
        public string sNickName = "";
        public string sMobile = "";
        public string sManager = ""; //是否管理
        public string sUserPower = ""; //管理权限
        protected string indexTitle;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Each child page reads its own key to return here. Every key gets this request's full
            // URL, including the query string, so the class and param of the current menu are
            // kept.
            Session["vote_login_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["vote_bulletin_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["vote_owner_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["vote_vote_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["vote_parkfee_query_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["cp_list_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["cp_audit_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["cp_summary_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["repair_applicate_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["questionnaire_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["propertyfeelist_query_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["waterrent_pay_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["doc_upload_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["waterrent_query_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["carfeelist_carnumber_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["repair_request_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            if (!this.Page.IsPostBack)
            {
                //地址里的业主号须是已登录的本人
                if (this.Request.QueryString["id"] != null && this.Request.QueryString["id"] == Convert.ToString(Session["OwnerId"])) sOwnerId = this.Request.QueryString["id"].ToString() ?? ""; else
                {
                    // This branch runs when the URL id is absent or differs from the session
                    // owner, and the URL id is then ignored. Without a session owner, the cookie
                    // is decoded by the login page's Get_CookOwnerId and written back to session.
                    // With neither a session owner nor a cookie, -1 is used as the id for the
                    // lookup below.
                    if (Session["OwnerId"] == null)
                    {
                        //讀取隔夜Cookies
                        if (Request.Cookies["VoteOwnerCook"] != null)
                        {
                            sOwnerId = WebVote.MobileVote.vote_login_h5.Get_CookOwnerId(Request.Cookies["VoteOwnerCook"]);
                            Session["OwnerId"] = sOwnerId;
                        }
                        else
                        {
                            sOwnerId = "-1";
                        }
                    }
                    else if (Session["OwnerId"] != null)
                    {
                        sOwnerId = Session["OwnerId"].ToString();
                    }
                }
                // Only the first row of the first table is used, and an empty table means no
                // matching owner.
                DataSet ds = this.vote.Owner_List("tOwner", sOwnerId);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    // Passes the building code from the URL on to the login page.
                    // Response.Redirect ends the request here, so nothing below runs for an
                    // unknown owner.
                    sCode = this.Request.QueryString["code"] ?? "";
                    Response.Redirect("vote_login_h5.aspx?code=" + sCode);
                }
                else
                {
                    this.sName = ds.Tables[0].Rows[0]["tName"].ToString();
                    this.sNickName = ds.Tables[0].Rows[0]["tNickName"].ToString();
                    this.sMobile = ds.Tables[0].Rows[0]["tMobile"].ToString();
                    // Stores the resolved id so later requests and the child pages take the
                    // session path above.
                    Session["OwnerId"] = this.sOwnerId;
                    Session["Name"] = this.sName;
                    Session["NickName"] = this.sNickName;
                    Session["Mobile"] = this.sMobile;
                    Session["BuildingCode"] = ds.Tables[0].Rows[0]["tBuildingCode"].ToString();
                    string sBuilding = ds.Tables[0].Rows[0]["tBuilding"].ToString();
                    Session["Building"] = sBuilding;
                    // When the AboutVote object's sProperty equals "业主", the manager flag and
                    // rights come from that object; otherwise both are "0". These values go to
                    // session, but the local sUserPower is replaced below before the menu is
                    // pruned.
                    if (vote.sProperty == "业主")
                    {
                        sManager = vote.sManager;
                        sUserPower = vote.sUserPower;
                    }
                    else
                    {
                        sManager = "0";
                        sUserPower = "0";
                    }
                    Session["Manager"] = sManager; //是否管理
                    Session["UserPower"] = sUserPower; //用户权限
                    Session["Property"] = this.vote.sProperty; //物业权限

                    indexTitle = this.vote.Get_Building_Title(sBuilding);
                    this.lblBuilding.Text = sBuilding;
                    this.lblBuildingCode.Text = ds.Tables[0].Rows[0]["tBuildingCode"].ToString();
                    this.lblTitle.Text = indexTitle;
                    // Joins the building, unit number and owner name with two non-breaking spaces.
                    // The result is written as HTML into the label.
                    this.lblOwner.Text = ds.Tables[0].Rows[0]["tBuilding"].ToString() + "&nbsp;&nbsp;" +
                    ds.Tables[0].Rows[0]["tUnitNo"].ToString() + "&nbsp;&nbsp;" + ds.Tables[0].Rows[0]["tName"].ToString();
                    // Uses a per-building image. For example, building code 01 gives
                    // ~/images/two01.png.
                    this.Image1.ImageUrl = "~/images/two" + Session["BuildingCode"].ToString() + ".png";
                    tabAdv.Visible = true;
                    sClass = this.Request.QueryString["class"] ?? "";
                    // SetQuanXian matches a node only when its Value appears as "|code|". The
                    // codes appended below are therefore found only if this string ends in a bar:
                    // "|0210|" plus "0225|0230|" gives "|0210|0225|0230|", which matches node
                    // 0225.
                    this.sUserPower = vote.Get_UserPower(sOwnerId, sClass); //权限  
                    // Adds codes for each menu class on top of the rights just read. Any class
                    // other than 11, 12, 21 and 22, including an empty one, leaves the rights
                    // unchanged.
                    switch (sClass)
                    {
                        case "11"://首页发布
                            if (ds.Tables[0].Rows[0]["tProperty"].ToString() == "物业")
                            {
                                if (Convert.ToBoolean(ds.Tables[0].Rows[0]["bVote"]))
                                {
                                }
                                else
                                {
                                }
                            }
                            else
                            {
                                if (Convert.ToBoolean(ds.Tables[0].Rows[0]["bVote"]))
                                {
                                }
                                else  
                                {
                                }
                                // Users with nUserPower 2 also get codes 0110 and 0199 and see the
                                // message table.
                                if(Convert.ToInt16(ds.Tables[0].Rows[0]["nUserPower"])==2) {sUserPower += "0110|0199|";tabMsg.Visible = true; }
                            }
                            break;
                        case "12"://首页设置
                            if (ds.Tables[0].Rows[0]["tProperty"].ToString() == "物业")
                            {
                                // Property staff get a fixed set of settings codes, without the
                                // manager check below.
                                sUserPower += "0210|0220|0225|0230|0990|";
                            }
                            else
                            {
                                // Managers get 0205 as well and see the message table. Other
                                // owners get a smaller set, and the table is hidden.
                                if (Convert.ToBoolean(ds.Tables[0].Rows[0]["bManager"]))
                                {
                                    sUserPower += "0205|0210|0220|0225|0230|0990|"; tabMsg.Visible = true;
                                }
                                else
                                {
                                    sUserPower += "0225|0320|0230|"; tabMsg.Visible = false;
                                }
                                if (Convert.ToInt16(ds.Tables[0].Rows[0]["nUserPower"]) == 2) { sUserPower += "0330|"; }
                            }
                            break;
                        case "21"://社区服务
                            if (ds.Tables[0].Rows[0]["tProperty"].ToString() != "物业")
                            {
                                sUserPower += "0310|";
                            }
                            break;
                        case "22":
                            if (ds.Tables[0].Rows[0]["tProperty"].ToString() == "物业")
                            {
                                // Removing the bare codes leaves extra bars: "|0410|0420|0430|"
                                // becomes "|||0430|". The remaining codes still sit between bars,
                                // and the removed ones can no longer match.
                                sUserPower = sUserPower.Replace("0410", "").Replace("0420", "");
                            }
                            else
                            {
                                sUserPower += "0430|";
                            }
                            break;
                    }
                    // Pruning must happen before rendering, because Render, GetChild1 and
                    // GetChild2 walk whatever nodes remain.
                    SetQuanXian();
                }

                // Request.Params searches the query string, form, cookies and server variables. An
                // empty param renders the top level. A value containing M names a second-level
                // node whose children are shown, and any other value names a top-level node.
                String param = Request.Params["param"];
                // Taken from the label just set, so the home link below uses the owner's building
                // code.
                this.sCode = this.lblBuildingCode.Text.ToString();
                if (String.IsNullOrEmpty(param))
                {
                    this.Render();
                }
                else
                {
                    if (param.Contains("M"))
                    {
                        this.menus = this.GetChild2(param);
                    }
                    else
                    {
                        this.menus = this.GetChild1(param);
                    }
                }
            }
            // Rebuilt on every request, postbacks included. On a postback sCode keeps its field
            // default of 01, because it is reassigned only on the first load.
            this.shome = "";
            this.shome += "       <div id=\"topbar1\">";
            this.shome += "          <div id=\"title1\"></div>";
            this.shome += "          <div id=\"leftnav1\">";
            this.shome += "                  <a href=\"" + "vote_main_h5.aspx?code=" + this.sCode + "\">";
            this.shome += "                  <img alt=\"home\" src=\"../Style/Mobile/images/home.png\" /></a>";
            this.shome += "          </div>";
            this.shome += "       </div>";


        }

        //激活菜单
        public void SetQuanXian() 
        {
            // Removes the menu nodes the user may not see, two levels deep. A node whose
            // SelectAction is Expand is a group and stays only while it has children; any other
            // node stays only if "|" + Value + "|" occurs in sUserPower. Children are pruned
            // before their parent is judged, so a group emptied of all its children is removed
            // too. Nodes below the second level are not checked.
            for (int i = 0; i < this.ListTreeView.Nodes.Count; i++)
            {
                for (int j = 0; j < this.ListTreeView.Nodes[i].ChildNodes.Count; j++)
                {
                    if (this.ListTreeView.Nodes[i].ChildNodes[j].SelectAction == TreeNodeSelectAction.Expand)
                    {
                        if (this.ListTreeView.Nodes[i].ChildNodes[j].ChildNodes.Count > 0)
                        {
                        }
                        else
                        {
                            this.ListTreeView.Nodes[i].ChildNodes.Remove(this.ListTreeView.Nodes[i].ChildNodes[j]);
                            // After a removal, the later nodes shift down one index, so the scan
                            // restarts at 0 (the loop's j++ turns -1 into 0). Nodes already kept
                            // are simply checked again.
                            j = -1;
                        }
                    }
                    else 
                    {
                        if (sUserPower.IndexOf("|" + this.ListTreeView.Nodes[i].ChildNodes[j].Value + "|") == -1)
                        {
                            this.ListTreeView.Nodes[i].ChildNodes.Remove(this.ListTreeView.Nodes[i].ChildNodes[j]);
                            j = -1;
                        }
                    }
                }
                if (this.ListTreeView.Nodes[i].SelectAction == TreeNodeSelectAction.Expand)
                {
                    if (this.ListTreeView.Nodes[i].ChildNodes.Count > 0)
                    {
                    }
                    else
                    {
                        this.ListTreeView.Nodes.Remove(this.ListTreeView.Nodes[i]);
                        // The same restart applies to top-level nodes. The child loop then reruns
                        // on earlier nodes, which only repeats checks they have already passed.
                        i = -1;
                    }
                }
                else
                {
                    if (sUserPower.IndexOf("|" + this.ListTreeView.Nodes[i].Value + "|") == -1)
                    {
                        this.ListTreeView.Nodes.Remove(this.ListTreeView.Nodes[i]);
                        i = -1;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the first top-level node whose Value equals param, shows its text as the page
        /// title and renders its children with RenderChild2. An unknown param gives an empty menu
        /// and leaves the title unchanged.
        /// </summary>
        private string GetChild1(String param)
        {
            StringBuilder sb = new StringBuilder();
            foreach (TreeNode n in this.ListTreeView.Nodes)
            {
                if (n.Value.ToString() == param)
                {
                    this.lblTitle.Text = n.Text.ToString();
                    if (n.ChildNodes.Count > 0)
                    {
                        sb.Append(RenderChild2(n.ChildNodes));
                    }
                    break;
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Searches the second-level nodes for param and renders the first match's children flat
        /// with RenderChild3. If there is no match, or the match has no children, the result is an
        /// empty string.
        /// </summary>
        private string GetChild2(String param)
        {
            StringBuilder sb = new StringBuilder();
            foreach (TreeNode n in this.ListTreeView.Nodes)
            {
                foreach (TreeNode n3 in n.ChildNodes)
                {
                    if (n3.Value.ToString() == param)
                    {
                        if (n3.ChildNodes.Count > 0)
                        {
                            sb.Append(RenderChild3(n3.ChildNodes));
                        }
                        return sb.ToString();
                    }
                }
            }
            return sb.ToString();
        }

        protected void Render()
        {
            // The default menu: each top-level node left after pruning becomes one list item.
            StringBuilder sb = new StringBuilder();
            //选中一级菜单
            sb.Append(RenderChild1(this.ListTreeView.Nodes));                
            menus = sb.ToString();
        }

        /// <summary>
        /// Writes one li per node, holding a link (href from NavigateUrl, id from Value), an icon,
        /// a name and an arrow span. Children are not rendered.
        /// </summary>
        private String RenderChild1(TreeNodeCollection nodes)
        {
            StringBuilder sb = new StringBuilder();
            foreach (TreeNode n2 in nodes)
            {
                sb.Append("<li class=\"menu\">");

                sb.Append("<a href=\"" + n2.NavigateUrl + "\"" + " id=\"" + n2.Value + "\"" + ">");
                sb.Append("<img  src=\"" + n2.ImageUrl + "\"/><span  class=\"name\">" + n2.Text + "</span><span class=\"arrow\"></span>");
                sb.Append("</a>");

                sb.Append("</li>");
            }
            return sb.ToString();
        }

        /// <summary>
        /// A leaf node becomes a single item. A node with children becomes an item followed by a
        /// ul, hidden with display: none, that holds its children. The ul's id wraps the Value, so
        /// Value 0200 gives f0200d.
        /// </summary>
        private String RenderChild2(TreeNodeCollection nodes)
        {
            StringBuilder sb = new StringBuilder();
            foreach (TreeNode n in nodes)
            {
                if (n.ChildNodes.Count == 0)
                {
                    sb.Append("<li class=\"menu\">");

                    sb.Append("<a href=\"" + n.NavigateUrl + "\"" + " id=\"" + n.Value + "\"" + ">");
                    sb.Append("<img  src=\"" + n.ImageUrl + "\"/><span  class=\"name\">" + n.Text + "</span><span class=\"arrow\"></span>");
                    sb.Append("</a>");

                    sb.Append("</li>");
                }
                else
                {
                    sb.Append("<li class=\"menu\">");

                    sb.Append("<a href=\"" + n.NavigateUrl + "\"" + " id=\"" + n.Value + "\"" + ">");
                    sb.Append("<img  src=\"" + n.ImageUrl + "\"/><span  class=\"name\">" + n.Text + "</span><span class=\"arrow\"></span>");
                    sb.Append("</a>");
                    sb.Append("</li>");

                    sb.Append("<ul id=\"f" + n.Value + "d\" style=\"display: none;\" >\n");
                    sb.Append(RenderChild3(n.ChildNodes));
                    sb.Append("</ul>\n");
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Uses the same item markup as RenderChild1 for each node and ignores any deeper children.
        /// </summary>
        private String RenderChild3(TreeNodeCollection nodes)
        {
            StringBuilder sb = new StringBuilder();
            foreach (TreeNode n in nodes)
            {
                sb.Append("<li class=\"menu\">");

                sb.Append("<a href=\"" + n.NavigateUrl + "\"" + " id=\"" + n.Value + "\"" + ">");
                sb.Append("<img  src=\"" + n.ImageUrl + "\"/><span  class=\"name\">" + n.Text + "</span><span class=\"arrow\"></span>");
                sb.Append("</a>");

                sb.Append("</li>");
            }
            return sb.ToString();
        }

        protected void btnReturn_Click(object sender, EventArgs e)
        {
            // The label's text survives postbacks through view state, so the redirect goes to the
            // main page for the same building.
            string sCode = this.lblBuildingCode.Text.ToString();
            string tURL = "vote_main_h5.aspx?code=" + sCode;
            Response.Redirect(tURL);
        }
    }
}
