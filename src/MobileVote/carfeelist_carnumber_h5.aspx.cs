/*
 * Shows the car fee list for one unit on a mobile page. Page_Load saves its own URL so the detail
 * pages can return here, and on first load it fills the unit box from the UnitNoQ session value or
 * from the owner's own unit. Show_Table calls Fill_QueryCond, which settles sUnitNo, sBuilding and
 * the unit label and writes sUnitNo back to UnitNoQ, and then binds the query result to the grid.
 * The Property and Manager session values decide whether the user can type in a unit.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace WebVote.MobileVote
{
	/// <summary>
	/// carfeelist_carnumber_h5 的摘要说明。
	/// </summary>
	public class carfeelist_carnumber_h5 : System.Web.UI.Page
	{
        public string sBuilding;
        public string sOwnerId;
        public string sUnitNo;
        public string sMonth1;
        public string sMonth2;

        public WebClassOne.AboutVote vote = new WebClassOne.AboutVote();
        public WebClassOne.AboutCar car = new WebClassOne.AboutCar();

        protected System.Web.UI.HtmlControls.HtmlForm form1;

        protected System.Web.UI.WebControls.Label lblTitle;

        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.HtmlControls.HtmlTable tabQuery;
        protected System.Web.UI.WebControls.Label lblUnitNoQ;
        protected System.Web.UI.WebControls.TextBox txtUnitNoQ;
        protected System.Web.UI.WebControls.Button btnQuery;
        protected System.Web.UI.HtmlControls.HtmlTable tabDsp;
        protected System.Web.UI.WebControls.Label lblUnitNo;

        protected System.Web.UI.WebControls.DataGrid DataGrid;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            Session["carfeelist_detail_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["vote_parkfee_detail_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            if (!IsPostBack) { 
                sOwnerId = Session["OwnerId"].ToString();
                // UnitNoQ holds the last unit queried, so coming back from a detail page restores
                // that unit instead of the owner's own.
                if (Session["UnitNoQ"] == null) this.txtUnitNoQ.Text = vote.Get_Owner_UnitNo(sOwnerId);
                else this.txtUnitNoQ.Text = Session["UnitNoQ"].ToString();
                // For "物业" the query table appears, but no list loads until the query button is
                // pressed. Managers ("-1") get the query table and an immediate list, and everyone
                // else sees only the list for their own unit.
                if (Session["Property"].ToString() == "物业") 
                {
                    this.tabQuery.Visible = true;
                }
                else
                {
                   if (Session["Manager"].ToString()== "-1")
                   {
                       this.tabQuery.Visible = true;
                       Show_Table();
                   }
                   else
                   {
                       this.tabQuery.Visible = false;
                       Show_Table();
                   }
                }
            }
        }

        public void Show_Table()
        {
            Fill_QueryCond();
            // The same unit value goes into both unit positions, and an empty string goes into the
            // other one.
            DataSet ds = car.CarFeeList_Query("CarFeeList", sBuilding, "",sUnitNo,sUnitNo);
            this.DataGrid.DataSource = ds.Tables[0];
            this.DataGrid.DataBind();
            this.DataGrid.Visible = true;
        }
        public void Fill_QueryCond()
        {
            sOwnerId = Session["OwnerId"].ToString();
            // tabQuery's visibility is kept in view state across postbacks, so this branch keeps
            // following the mode chosen on first load.
            if (this.tabQuery.Visible) this.sUnitNo = txtUnitNoQ.Text.ToString();
            else this.sUnitNo = vote.Get_Owner_UnitNo(sOwnerId);
            sBuilding = Session["Building"].ToString();
            DataSet ds = vote.UnitNo_Detail("tUnitNo", sUnitNo);
            // With no detail row the raw unit text is shown; otherwise the label shows the tUnitNo
            // value of the first row.
            if (ds.Tables[0].Rows.Count == 0) lblUnitNo.Text = sUnitNo;
            else lblUnitNo.Text = ds.Tables[0].Rows[0]["tUnitNo"].ToString();
            ds = null;
            Session["UnitNoQ"] = sUnitNo;
        }

        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            // This key is written by another page; if it was never set, ToString on the null value
            // throws.
            string RetURL = Session["carfeelist_carnumber_h5_RetURL"].ToString();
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
