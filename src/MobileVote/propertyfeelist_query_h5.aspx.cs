/*
 * Shows a unit's property fee history over a chosen span of months. Page_Load decides whether the
 * unit number box is shown. Staff whose session Property holds 物业 get the box with no list until
 * they query, and a Manager value of "-1" gets the box plus an immediate list. Anyone else sees
 * only their own unit. Each query goes through Fill_QueryCond, which fixes the unit number, fills
 * the unit's area, price and fee labels and works out the month range; Show_Table then binds the
 * fee rows for that unit and range.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;

namespace WebVote.MobileVote
{
	/// <summary>
	/// propertyfeelist_query_h5 的摘要说明。
	/// </summary>
	public class propertyfeelist_query_h5 : System.Web.UI.Page
	{
        public AboutVote vote = new AboutVote();
        public AboutProperty property = new AboutProperty();
        public string sBuilding;
        public string sOwnerId;
        public string sUnitNo;
        public string sMonth1;
        public string sMonth2;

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
        protected System.Web.UI.WebControls.Label lblArea;
        protected System.Web.UI.WebControls.Label lblPrice;
        protected System.Web.UI.WebControls.Label lblPropertyFee;
        protected System.Web.UI.WebControls.DataGrid DataGrid;



        protected void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            Session["propertyfeelist_detail_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            if (!IsPostBack)
            {
                sOwnerId = Session["OwnerId"].ToString();
                // A unit queried earlier in the session wins over the owner's own unit, so
                // returning to the page repeats the last search.
                if (Session["UnitNoQ"] == null) txtUnitNoQ.Text = vote.Get_Owner_UnitNo(sOwnerId);
                else txtUnitNoQ.Text = Session["UnitNoQ"].ToString();
                if (Session["Property"].ToString() == "物业") tabQuery.Visible = true;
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

        public void Show_Table()
        {
            Fill_QueryCond();

            DataSet Ds = property.PropertyFeeList_List("tProperty",sUnitNo,sMonth1,sMonth2);

            DataGrid.DataSource = Ds.Tables[0];
            DataGrid.DataBind();
            DataGrid.Visible = true;
        }

        /// <summary>
        /// The unit comes from the box only while the query table is visible; otherwise the owner's
        /// own unit from Get_Owner_UnitNo is used.
        /// </summary>
        public void Fill_QueryCond()
        {
            sOwnerId = Session["OwnerId"].ToString();
            if (tabQuery.Visible) sUnitNo = txtUnitNoQ.Text.ToString();
            else sUnitNo = vote.Get_Owner_UnitNo(sOwnerId);
            sBuilding = Session["Building"].ToString();

            DataSet dsO = vote.UnitNo_Detail("tUnitNo", sUnitNo);
            if (dsO.Tables[0].Rows.Count == 0) lblUnitNo.Text = sUnitNo;
            else
            {
                lblUnitNo.Text = dsO.Tables[0].Rows[0]["tUnitNo"].ToString();
                // Area, price and fee are shown with two decimals and group separators, e.g.
                // 1234.5 becomes 1,234.50 under a culture that groups with commas.
                lblArea.Text = String.Format("{0:N2}", Convert.ToDouble(dsO.Tables[0].Rows[0]["nArea"]));
                lblPrice.Text = String.Format("{0:N2}", Convert.ToDouble(dsO.Tables[0].Rows[0]["mPrice"]));
                lblPropertyFee.Text = String.Format("{0:N2}", Convert.ToDouble(dsO.Tables[0].Rows[0]["mPropertyFee"]));
            }
            dsO = null;

            // Remembered so Page_Load can refill the box on the next visit.
            Session["UnitNoQ"] = sUnitNo;

            // Months are yyyyMM strings. The range ends with the current month and starts 12, 24
            // or 36 months earlier for radio items 0, 1 and 2. With no item selected, sMonth1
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
            String RetURL = Session["propertyfeelist_query_h5_RetURL"].ToString();
            Response.Redirect(RetURL);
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
