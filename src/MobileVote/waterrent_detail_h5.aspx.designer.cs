namespace WebVote.MobileVote
{
    public partial class waterrent_detail_h5
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;
        protected global::System.Web.UI.WebControls.Label lblTitle;
        protected global::System.Web.UI.HtmlControls.HtmlTable tabDsp;
        protected global::System.Web.UI.WebControls.Label lblUnitNo;
        protected global::System.Web.UI.WebControls.Label txtUnitNo;
        protected global::System.Web.UI.WebControls.Label lblOwnerList;
        protected global::System.Web.UI.WebControls.Label txtOwnerList;
        protected global::System.Web.UI.WebControls.Label lblMonth;
        protected global::System.Web.UI.WebControls.Label txtMonth;
        protected global::System.Web.UI.WebControls.Label lblWaterNumber;
        protected global::System.Web.UI.WebControls.Label txtWaterNumber;
        protected global::System.Web.UI.WebControls.Label lblWaterNumberLast;
        protected global::System.Web.UI.WebControls.Label txtWaterNumberLast;
        protected global::System.Web.UI.WebControls.Label lblWaterQty;
        protected global::System.Web.UI.WebControls.Label txtWaterQty;
        protected global::System.Web.UI.WebControls.Label lblWaterPrice;
        protected global::System.Web.UI.WebControls.Label txtWaterPrice;
        protected global::System.Web.UI.WebControls.Label lblWaterFee;
        protected global::System.Web.UI.WebControls.Label txtWaterFee;
        protected global::System.Web.UI.WebControls.Button btnReturn;
    }
}
