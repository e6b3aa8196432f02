/*
 * Shows a unit's car fee records for the last one, two or three years on a mobile page. Page_Load
 * sets the starting view from the session roles. Fill_QueryCond turns the session, the unit box
 * and the period choice into a unit number and a month range. Show_Table fetches the building's
 * list for that range and keeps only the chosen unit's rows. The query button and the period list
 * both rebuild the grid this same way.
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

namespace WebVote.MobileVote
{
    /// <summary>
    /// carfeelist_query 的摘要说明。
    /// </summary>
    public class carfeelist_query_h5 : System.Web.UI.Page
    {
     
            protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.HtmlControls.HtmlTable tabQuery;
        protected System.Web.UI.WebControls.Label lblUnitNoQ;
        protected System.Web.UI.WebControls.TextBox txtUnitNoQ;
        protected System.Web.UI.WebControls.Button btnQuery;
        protected System.Web.UI.WebControls.RadioButtonList rblPeriod;
        protected System.Web.UI.HtmlControls.HtmlTable tabDsp;
        protected System.Web.UI.WebControls.Label lblUnitNo;
        protected System.Web.UI.WebControls.DataGrid DataGrid;
        public string sBuilding;
        public string sOwnerId;
        public string sUnitNo;
        public string sMonth1;
        public string sMonth2;
        #region 定义父函数
        public AboutVote vote = new AboutVote();
        public AboutCar car = new AboutCar();
        #endregion
        protected void Page_Load(object sender, System.EventArgs e)
        {
            // Saved on every request, postbacks included, under the detail page's return key.
            Session["carfeelist_detail_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            if (!IsPostBack)
            {
                sOwnerId = Session["OwnerId"].ToString();
                txtUnitNoQ.Text = vote.Get_Owner_UnitNo(sOwnerId);
                // Property staff get the query box but no grid until they search. A manager (-1)
                // gets both, and any other owner gets only the grid for their own unit.
                if (Session["Property"].ToString() == "物业")
                {
                    tabQuery.Visible = true;
                }
                else if (Session["Manager"].ToString() == "-1")
                {
                    tabQuery.Visible = true;
                   Show_Table();
                }
                else
                {
                    tabQuery.Visible = false;
                     Show_Table();
                }
            }
        }
        /// <summary>
        /// 绑定表格
        /// </summary>
        public void Show_Table()
        {
            Fill_QueryCond();
            DataView dv = car.CarFeeList_List("CarFeeList", sBuilding, sMonth1, sMonth2).Tables[0].DefaultView;
            // The filter runs in memory after the whole building list is fetched. Doubling quotes
            // keeps a unit number such as 1'A a valid literal, '1''A'.
            dv.RowFilter = "tUnitNo='" + sUnitNo.Replace("'", "''") + "'";
            DataGrid.DataSource = dv;
            DataGrid.DataBind();
        }
        public void Fill_QueryCond()
        {
            sOwnerId = Session["OwnerId"].ToString();
            // The typed unit number is used only when the query box is visible. Otherwise the
            // owner's own unit is looked up, so such an owner cannot switch to another unit.
            if (tabQuery.Visible)
                sUnitNo = txtUnitNoQ.Text.ToString();
            else

                sUnitNo = vote.Get_Owner_UnitNo(sOwnerId);

            sBuilding = Session["Building"].ToString();
            DataSet ds = vote.UnitNo_Detail("tUnitNo", sUnitNo);
            // Falls back to the entered text when no unit row is found.
            if (ds.Tables[0].Rows.Count == 0) lblUnitNo.Text = sUnitNo;
            else lblUnitNo.Text = ds.Tables[0].Rows[0]["tUnitNo"].ToString();
            ds = null;


            // Both bounds are yyyyMM strings. With the first period option, month M of year Y
            // gives sMonth1 = M of Y-1 and sMonth2 = M of Y. When no option is selected, sMonth1
            // keeps its null default.
            sMonth2 = DateTime.Now.ToString("yyyyMM");
            if (rblPeriod.Items[0].Selected)
            {
                sMonth1 = DateTime.Now.AddMonths(-12).ToString("yyyyMM");
            }
            else if (rblPeriod.Items[1].Selected)
            {
                sMonth1 = DateTime.Now.AddMonths(-24).ToString("yyyyMM");
            }
            else if (rblPeriod.Items[2].Selected)
            {
                sMonth1 = DateTime.Now.AddMonths(-36).ToString("yyyyMM");
            }
        }




        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            // Reads a return key other than the one Page_Load saves. ToString throws if nothing
            // has set it.
            string sURL = Session["carfeelist_carnumber_h5_RetURL"].ToString();
            Response.Redirect(sURL);
        }

        protected void btnQuery_Click(object sender, System.EventArgs e)
        {
            Show_Table();
        }


        protected void rblPeriod_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            Show_Table();
        }
    }
}
