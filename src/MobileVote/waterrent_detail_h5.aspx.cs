/*
 * Shows one water bill read-only. On first load, Page_Load fetches the WaterRent row named by the
 * waterrentid query value and fills the labels. It also lists the unit's owners and derives a unit
 * price from the fee and the quantity.
 */
using System;
using System.Data;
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
    /// waterrent_detail_h5 的摘要说明。
    /// </summary>
    public partial class waterrent_detail_h5 : System.Web.UI.Page
    {
        public AboutVote vote = new AboutVote();
        public AboutWater water = new AboutWater();
 
        public string sWaterRentId;
        public string sBuilding;

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (!IsPostBack)
            {
                // Throws if the session holds no Building.
                sBuilding = Session["Building"].ToString(); 
                sWaterRentId = Request.QueryString["waterrentid"].ToString() ?? "";
                // Expects a row for the id; Rows[0] is read without a count check.
                DataSet myDS = water.WaterRent_Detail("WaterRent", sWaterRentId);
                txtUnitNo.Text = myDS.Tables[0].Rows[0]["tUnitNo"].ToString();
                txtOwnerList.Text = vote.Get_UnitNo_OwnerList(myDS.Tables[0].Rows[0]["tUnitNo"].ToString());
                txtMonth.Text = myDS.Tables[0].Rows[0]["tMonth"].ToString();
                txtWaterNumber.Text = myDS.Tables[0].Rows[0]["tWaterNumber"].ToString();
                txtWaterNumberLast.Text = myDS.Tables[0].Rows[0]["tWaterNumberLast"].ToString();
                // Convert.ToInt16 throws OverflowException for quantities above 32767. N0 adds
                // group separators and no decimals.
                txtWaterQty.Text = string.Format("{0:N0}",Convert.ToInt16(myDS.Tables[0].Rows[0]["nWaterQty"]));
                // The unit price is fee divided by quantity, so a fee of 36 over 12 units shows
                // 3.00. Because the division is done in double, a quantity of 0 gives an infinite
                // price rather than an exception.
                txtWaterPrice.Text = string.Format("{0:N2}", Convert.ToDouble(myDS.Tables[0].Rows[0]["mWaterFee"]) / Convert.ToInt16(myDS.Tables[0].Rows[0]["nWaterQty"]) );
                txtWaterFee.Text = string.Format("{0:N2}",myDS.Tables[0].Rows[0]["mWaterFee"]);
            }
        }

        #region Web Form Designer generated code
        /// <summary>
        /// Calls the empty InitializeComponent first and then base.OnInit, which raises the Init
        /// event.
        /// </summary>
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

        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            // Throws if no page has stored waterrent_detail_h5_RetURL in this session.
            String RetUrl = Session["waterrent_detail_h5_RetURL"].ToString();
            Response.Redirect(RetUrl);
        }
    }
}
