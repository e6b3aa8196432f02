/*
 * Shows one property fee payment and the unit it belongs to on a mobile page. On first load
 * Show_Table reads the payment id from the query string and loads the payment. It turns away
 * anyone who is not property staff, a manager or the unit's owner. It then fills the labels from
 * the payment row and from a second lookup of the unit's area, price and fee. The return button
 * goes back to a URL kept in the session.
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
    /// propertyfeelist_detail 的摘要说明。
    /// </summary>
    public class propertyfeelist_detail_h5 : System.Web.UI.Page
    {
    
            protected System.Web.UI.HtmlControls.HtmlForm form1;
        protected System.Web.UI.WebControls.Label lblTitle;
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.HtmlControls.HtmlTable tabDsp;
        protected System.Web.UI.WebControls.Label lblUnitNo;
        protected System.Web.UI.WebControls.Label lblArea;
        protected System.Web.UI.WebControls.Label lblPrice;
        protected System.Web.UI.WebControls.Label lblPropertyFee;
        protected System.Web.UI.WebControls.Label lblPayDate;
        protected System.Web.UI.WebControls.Label lblAmount;
        protected System.Web.UI.WebControls.Label lblStartDate;
        protected System.Web.UI.WebControls.Label lblEndDate;
        protected System.Web.UI.WebControls.Label lblRemark;
        public string sBuilding;
        public string sPropertyFeeListId;
        public string sUnitNo;
        public string sMonth1;
        public string sMonth2;
        #region 定义父函数
        public AboutVote vote = new AboutVote();
        public AboutProperty property = new AboutProperty();
        #endregion
        protected void Page_Load(object sender, System.EventArgs e)
        {
           
            if (!IsPostBack)
            {
                Show_Table();
            }
        }
        /// <summary>
        /// 绑定表格
        /// </summary>
        public void Show_Table()
        {    
            // This local hides the field of the same name. A missing id becomes null, and an id
            // with no payment row makes Rows[0] throw.
            String sPropertyFeeListId = Convert.ToString(Request.QueryString["propertyfeelistid"]);
            DataSet ds = property.PropertyFeeList_Detail("tPropertyFeeList", sPropertyFeeListId);
            sUnitNo = ds.Tables[0].Rows[0]["tUnitNo"].ToString();
            //同查询页:物业和管理员可看各户,其他业主只看本户
            if (Convert.ToString(Session["Property"]) != "物业" && Convert.ToString(Session["Manager"]) != "-1" && sUnitNo != vote.Get_Owner_UnitNo(Convert.ToString(Session["OwnerId"])))
            {
                // Redirect ends the response, so no payment details reach a caller who fails the
                // check.
                Response.Redirect("vote_login_h5.aspx");
            }
            lblPayDate.Text = string.Format("{0:yyyy-MM-dd}", Convert.ToDateTime(ds.Tables[0].Rows[0]["dPayDate"]));
            // N2 gives two decimals with group separators in the current culture, e.g. 1234.5
            // shows as 1,234.50.
            lblAmount.Text = string.Format("{0:N2}", Convert.ToDouble(ds.Tables[0].Rows[0]["mAmount"]));
            // Only the year and month of the period bounds are shown.
            lblStartDate.Text = string.Format("{0:yyyy年MM月}", Convert.ToDateTime(ds.Tables[0].Rows[0]["dStartDate"]));
            lblEndDate.Text = Convert.ToDateTime(ds.Tables[0].Rows[0]["dEndDate"]).ToString("yyyy年MM月");
            lblRemark.Text = ds.Tables[0].Rows[0]["tRemark"].ToString();

            sBuilding = Session["Building"].ToString();
            // The unit row is fetched again for its area, price and fee. Rows[0] throws if the
            // payment's unit number has no unit record.
            DataSet dsUnitNo = vote.UnitNo_Detail("tUnitNo", sUnitNo);
            lblUnitNo.Text = dsUnitNo.Tables[0].Rows[0]["tUnitNo"].ToString();
            lblArea.Text = string.Format("{0:N2}", Convert.ToDouble(dsUnitNo.Tables[0].Rows[0]["nArea"]));
            lblPrice.Text = string.Format("{0:N2}", Convert.ToDouble(dsUnitNo.Tables[0].Rows[0]["mPrice"]));
            lblPropertyFee.Text = string.Format("{0:N2}", Convert.ToDouble(dsUnitNo.Tables[0].Rows[0]["mPropertyFee"]));
            dsUnitNo = null;

        }


        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            string sURL = Session["propertyfeelist_detail_h5_RetURL"].ToString();
            Response.Redirect(sURL);
        }
    }
}
