/*
 * Lists water rent records for one unit. On the first load, the unit box is filled from the unit
 * remembered in session or from the owner's own unit. The role then decides what is shown:
 * property staff get the query form with no initial list, managers marked -1 get both, and others
 * get only the list for their own unit. The first load, the query button and the period list all
 * call Show_Table, which gets the unit from Fill_QueryCond and binds the first table from
 * WaterRent_List to the grid.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Data;
using WebClassOne;

namespace WebVote.MobileVote
{
    public partial class waterrent_query_h5 : System.Web.UI.Page
    {
        public AboutVote vote = new AboutVote();
        public AboutWater water = new AboutWater();
        public String sBuilding = "";
        public String sOwnerId = "";
        public String sUnitNo = "";
        public String sMonth1 = "";
        public String sMonth2 = "";

        protected void Page_Load(object sender, EventArgs e)
        {
            Session["waterrent_detail_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            if (!IsPostBack)
            {
                sOwnerId = Session["OwnerId"].ToString();
                if (Session["UnitNoQ"] == null) txtUnitNoQ.Text = vote.Get_Owner_UnitNo(sOwnerId); else txtUnitNoQ.Text = Session["UnitNoQ"].ToString();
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

        public void Show_Table()
        {
            Fill_QueryCond();
            DataSet ds = water.WaterRent_List("WaterRent", sUnitNo, "", sMonth1, sMonth2);
            DataGrid.DataSource = ds.Tables[0];
            DataGrid.DataBind();
            this.DataGrid.Visible = true;
        }

        public void Fill_QueryCond()
        {
            sOwnerId = Session["OwnerId"].ToString();
            // The unit comes from the text box only while the query form is visible. Otherwise the
            // owner's own unit is used, so users without the form see only their own records.
            if(tabQuery.Visible) sUnitNo = txtUnitNoQ.Text.ToString(); else sUnitNo = vote.Get_Owner_UnitNo(sOwnerId);
            sBuilding = Session["Building"].ToString();

            DataSet ds = this.vote.UnitNo_Detail("tUnitNo", sUnitNo);
            // If the unit has no detail row, the unit value is shown as it is and the owner list
            // label keeps its previous text.
            if (ds.Tables[0].Rows.Count == 0) this.lblUnitNo.Text = sUnitNo;
            else
            {
                this.lblUnitNo.Text = ds.Tables[0].Rows[0]["tUnitNo"].ToString();
                this.lblOwnerList.Text = ds.Tables[0].Rows[0]["tOwnerList"].ToString();
            }
            ds = null;
            // Remembered so the box is filled with this unit when the page opens again in the same
            // session.
            Session["UnitNoQ"] = sUnitNo;
            // Both months are cleared, so WaterRent_List is always called with empty month bounds.
            sMonth1 = "";
            sMonth2 = "";
        }

        protected void btnReturn_Click(object sender, EventArgs e)
        {
            string tURL = Session["waterrent_query_h5_RetURL"].ToString();
            Response.Redirect(tURL);
        }

        protected void btnQuery_Click(object sender, EventArgs e)
        {
            Show_Table();
        }

        protected void rblPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            Show_Table();
        }
    }
}
