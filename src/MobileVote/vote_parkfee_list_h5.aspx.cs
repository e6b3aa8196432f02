/*
 * Read-only list of parking fees for the session's building over a month range given in the query
 * string, bound once on first load.
 */
namespace WebVote.MobileVote
{
    using System;
    using System.Data;
    using System.Web.UI.WebControls;
    using System.Web.UI;
    using System.Web.UI.HtmlControls;
    using WebVote;
    /// <summary>
    /// vote_parkfee_list_h5 的摘要说明。
    /// </summary>
    public class vote_parkfee_list_h5 : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.HtmlControls.HtmlTable tabDsp;
        protected System.Web.UI.WebControls.Label lblMonth;
        protected System.Web.UI.WebControls.Label txtMonth;
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.WebControls.DataGrid DataGrid;

        public string sBuilding, sMonth1, sMonth2;
        public WebClassOne.AboutCar car = new WebClassOne.AboutCar();
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                Show_Table();
            }
        }
        public void Show_Table()
        {
            Fill_QueryCond();
            DataSet ds = car.CarFeeList_List("CarFeeList", sBuilding, sMonth1, sMonth2);
            DataGrid.DataSource = ds.Tables[0];
            DataGrid.DataBind();
            DataGrid.Visible = true;
        }
        public void Fill_QueryCond()
        {
            sBuilding = Session["Building"].ToString();
            // A missing month parameter becomes "" instead of null.
            sMonth1 = Request.QueryString["month1"] ?? "";
            sMonth2 = Request.QueryString["month2"] ?? "";
            // month1=01 and month2=03 display as "01-03"; with both missing the label shows just
            // "-". The text is HTML-encoded because a Label renders its text as raw markup.
            txtMonth.Text = System.Web.HttpUtility.HtmlEncode(sMonth1 + "-" + sMonth2);
        }
        protected void btnReturn_Click(object sender, EventArgs e)
        {
            // Returns through the address saved in session by the calling page.
            string backurl = Session["vote_parkfee_list_h5_RetURL"].ToString();
            Response.Redirect(backurl);
        }
    }
}
