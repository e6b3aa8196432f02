/*
 * Shows one car's parking details and its fee history for the building held in session. On first
 * load it takes the car number from the query string, fetches the detail row with Car_Detail and
 * fills the labels. It masks the driver's mobile number for display while keeping the full number
 * in a tel: link. It then binds the car's fee list to the grid. A postback does nothing except
 * through the return button, which redirects to a URL kept in session.
 */
using System;
using System.Data;
using System.Web.UI.WebControls;
using WebClassOne;

namespace WebVote.MobileVote
{
	public class vote_parkfee_detail_h5 : System.Web.UI.Page
	{
		public AboutCar car = new AboutCar();

		public string sCarNumber;
		public string sBuilding;

		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.HtmlControls.HtmlTable tabDsp;
		protected System.Web.UI.WebControls.Label lblCarNumber;
		protected System.Web.UI.WebControls.Label txtCarNumber;
		protected System.Web.UI.WebControls.Label lblParkNo;
		protected System.Web.UI.WebControls.Label txtParkNo;
		protected System.Web.UI.WebControls.Label lblUnitNo;
		protected System.Web.UI.WebControls.Label txtUnitNo;
		protected System.Web.UI.WebControls.Label lblDriverName;
		protected System.Web.UI.WebControls.Label txtDriverName;
		protected System.Web.UI.WebControls.Label lblRelation;
		protected System.Web.UI.WebControls.Label txtRelation;
		protected System.Web.UI.WebControls.Label lblDriverMobile;
		protected System.Web.UI.WebControls.HyperLink hlkDriverMobile;
		protected System.Web.UI.WebControls.Label lblDriverPhone;
		protected System.Web.UI.WebControls.Label txtDriverPhone;
		protected System.Web.UI.WebControls.Label lblRemark;
		protected System.Web.UI.WebControls.Label txtRemark;
		protected System.Web.UI.WebControls.Label lblParkFee;
		protected System.Web.UI.WebControls.Label txtParkFee;
		protected System.Web.UI.WebControls.Label lblEndDate;
		protected System.Web.UI.WebControls.Label txtEndDate;
		protected System.Web.UI.WebControls.Button btnReturn;
		protected System.Web.UI.WebControls.DataGrid DataGrid;

		protected void Page_Load(object sender, System.EventArgs e)
		{
			if (!IsPostBack)
			{
				// Requires "Building" in session; if it is missing, ToString throws.
				sBuilding=Session["Building"].ToString();
				// Requires a "carnumber" query parameter; without one, ToString throws.
				sCarNumber=Request.QueryString["carnumber"].ToString() ==""? "" : Request.QueryString["carnumber"].ToString();
				DataSet ds = new DataSet();
				ds=car.Car_Detail("CarFeeList",sBuilding,sCarNumber);
				// Assumes Car_Detail returns at least one row; if it returns none, indexing row 0
				// throws.
				txtCarNumber.Text=ds.Tables[0].Rows[0]["tCarNumber"].ToString();
				txtParkNo.Text=ds.Tables[0].Rows[0]["tParkNo"].ToString();
				txtUnitNo.Text=ds.Tables[0].Rows[0]["tUnitNo"].ToString();
				txtDriverName.Text=ds.Tables[0].Rows[0]["tDriverName"].ToString();
                string driverMobile = ds.Tables[0].Rows[0]["tDriverMobile"].ToString();
                // For 11 or more characters, shows the first three and characters 8 to 10 around
                // five asterisks, so "12345678901" becomes "123*****901"; any characters past
                // index 10 are not shown. Shorter values are shown unchanged.
                if (driverMobile.Length >= 11)
                    hlkDriverMobile.Text = driverMobile.Substring(0, 3) + "*****" + driverMobile.Substring(8, 3);
                else
                    hlkDriverMobile.Text = driverMobile;
                // The link dials the full, unmasked number.
                hlkDriverMobile.NavigateUrl = "tel:" + driverMobile;
                txtDriverPhone.Text=ds.Tables[0].Rows[0]["tDriverPhone"].ToString();
				txtRemark.Text=ds.Tables[0].Rows[0]["tRemark"].ToString();
				txtRelation.Text=ds.Tables[0].Rows[0]["tRelation"].ToString();
				// F2 gives two decimals; for example, 120.5 shows as 120.50.
				txtParkFee.Text=string.Format("{0:F2}",ds.Tables[0].Rows[0]["mParkFee"]);
				// The end date comes from a separate call keyed only by car number, not by
				// building.
				txtEndDate.Text=car.Get_CarFeeList_EndDate(sCarNumber);
				// ds is reused for the fee history once the detail row has been copied to the
				// labels.
				ds=car.CarFeeList_List_CarNumber("CarFeeList",sCarNumber);
				DataGrid.DataSource = ds.Tables[0];
				DataGrid.DataBind();
				DataGrid.Visible=true;
			}
		}

		override protected void OnInit(EventArgs e)
		{
			// CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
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
		protected void btnReturn_Click(object sender, System.EventArgs e)
		{
			// Requires the session key "vote_parkfee_detail_h5_RetURL" to have been set earlier.
			string sReturnUrl=Session["vote_parkfee_detail_h5_RetURL"].ToString();
			Response.Redirect(sReturnUrl);
		}

	}
}
