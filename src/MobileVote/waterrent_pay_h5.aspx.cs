/*
 * Shows the water rent of the owner in session. On the first load it reads the owner record by
 * OwnerId and copies its details into session and labels. Show_Table then lists unpaid charges
 * with every row pre-checked, and paid charges in a second grid. Get_WaterRent totals the checked
 * unpaid rows; that total is shown and refreshed when a checkbox changes. On payment the total is
 * stored in session and sent in the query string to the payment page, together with the building
 * code and owner id.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;

namespace WebVote.MobileVote
{
	public class waterrent_pay_h5 : System.Web.UI.Page
	{
		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Button btnReturn;
		protected System.Web.UI.WebControls.Label lblBuildingCode;
		protected System.Web.UI.WebControls.Label lblBuilding;
		protected System.Web.UI.HtmlControls.HtmlTable tabDsp;
		protected System.Web.UI.WebControls.Label lblUnitNo;
		protected System.Web.UI.WebControls.DataGrid DataGrid2;
		protected System.Web.UI.WebControls.Label txtUnitNo;
		protected System.Web.UI.WebControls.Label lblName;
		protected System.Web.UI.WebControls.Label txtName;
		protected System.Web.UI.WebControls.Label lblOwnerId;
		protected System.Web.UI.WebControls.DataGrid DataGrid;
		protected System.Web.UI.WebControls.Label lblWaterRent;
		protected System.Web.UI.WebControls.Button btnPay;

		public WebClassOne.AboutWater water = new WebClassOne.AboutWater();
		public WebClassOne.AboutVote vote = new WebClassOne.AboutVote();

		public string sOwnerId = "0";
		public string sCreateOper = "";
		public string sName = "";
		public string sUnitNo = "";
		public string sNickName = "";

		public string sBuilding = "";
		public string sBuildingCode = "";
		public string sManager = "";
		public string sMobile = "";
		public string sRelation = "";

		protected void Page_Load(object sender, System.EventArgs e)
		{
			// Stores this page's URL under waterrent_pay_wx_h5_RetURL on every request.
			Session["waterrent_pay_wx_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
			if (!IsPostBack)
			{
				DataGrid.SelectedIndexChanged+=new EventHandler(DataGrid_SelectedIndexChanged);
				// Without an owner the script closes the window. Response.Write does not stop the
				// page, but the else branch is skipped, so nothing is loaded.
				if ((Session["OwnerId"]==null))
					Response.Write("<script>window.opener=null;window.close();</script>");
				else
				{
					sOwnerId = Session["OwnerId"].ToString();
					lblOwnerId.Text = sOwnerId;
                    System.Data.DataSet dsOwner = vote.Owner_List("tOwner",@sOwnerId);
					// An owner id with no matching row leaves the labels empty and shows no
					// tables.
					if (dsOwner.Tables[0].Rows.Count == 0)
					{
						
					}
					else
					{
						sUnitNo = dsOwner.Tables[0].Rows[0]["tUnitNo"].ToString();
						sName = dsOwner.Tables[0].Rows[0]["tName"].ToString();
						sNickName = dsOwner.Tables[0].Rows[0]["tNickName"].ToString();
						sMobile = dsOwner.Tables[0].Rows[0]["tMobile"].ToString();
						sRelation = dsOwner.Tables[0].Rows[0]["tRelation"].ToString();
						// Copies the owner's details into session, replacing any earlier values
						// under these keys.
						Session["OwnerId"] = @sOwnerId;
						Session["UnitNo"] = @sUnitNo;
						Session["Name"] = @sName;
						Session["NickName"] = @sNickName;
						Session["Mobile"] = @sMobile;
						Session["Relation"] = @sRelation;

						Session["BuildingCode"] = dsOwner.Tables[0].Rows[0]["tBuildingCode"].ToString();
						// This local sBuilding hides the field of the same name, so the field
						// stays empty.
						string sBuilding  = dsOwner.Tables[0].Rows[0]["tBuilding"].ToString();
						Session["Building"] = @sBuilding;
                        txtName.Text = sName; txtUnitNo.Text = sUnitNo;
						lblBuilding.Text = sBuilding;
						lblBuildingCode.Text = dsOwner.Tables[0].Rows[0]["tBuildingCode"].ToString();
						
						Show_Table();
					}
				}
			}
		}
		public void Show_Table()
		{
			// Reads the unit number from the label filled on the first load, which keeps its text
			// across postbacks.
			sUnitNo = txtUnitNo.Text.ToString();
            // Called twice, first with status 未缴 for the unpaid grid and then with 已缴 for
            // DataGrid2.
            System.Data.DataSet ds = water.WaterRent_List("WaterRent", sUnitNo, "未缴","","");
            System.Data.DataTable dt = ds.Tables[0];
            if (dt.Rows.Count == 0)
            {
                lblWaterRent.Text = "无待缴水费";
                btnPay.Visible = false;
            }
            else
            {
                btnPay.Visible = true;
                DataGrid.DataSource = ds.Tables[0]; DataGrid.DataBind(); DataGrid.Visible = true;
                foreach (System.Web.UI.WebControls.DataGridItem dgItem in DataGrid.Items)
                {
                    System.Web.UI.WebControls.CheckBox SelectCheckBox = (System.Web.UI.WebControls.CheckBox)dgItem.FindControl("SelectCheckBox");
                    // Every unpaid row starts checked, so the first total shown is the sum of all
                    // unpaid charges.
                    SelectCheckBox.Checked = true;
                }
                lblWaterRent.Text = "待缴水费：" + Get_WaterRent();lblWaterRent.Visible = true;
            }
			ds = water.WaterRent_List("WaterRent",sUnitNo,"已缴","","");
			DataGrid2.DataSource = ds.Tables[0];DataGrid2.DataBind();DataGrid2.Visible = true;
		}
        public string Get_WaterRent()
        {
            // Sums the amount in the fourth grid column (Cells[3]) of each checked row and skips
            // rows without a SelectCheckBox. Example: checked rows of 12.5 and 30 give "42.50",
            // and no checked rows give "0.00".
            decimal dTotal = new Decimal(0);
            foreach (System.Web.UI.WebControls.DataGridItem dgItem in DataGrid.Items)
            {
                System.Web.UI.WebControls.CheckBox SelectCheckBox = (System.Web.UI.WebControls.CheckBox)dgItem.FindControl("SelectCheckBox");
                if (SelectCheckBox != null)
                {
                    if (SelectCheckBox.Checked)
                    {
                        // Convert.ToDecimal parses the cell text with the current culture and
                        // throws if the cell holds non-numeric text.
                        dTotal = dTotal + Convert.ToDecimal(dgItem.Cells[3].Text.ToString());
                    }
                    else
                    {
                    }
                }
            }
            return string.Format("{0:F2}", dTotal);
        }

		#region Web Form Designer generated code
		override protected void OnInit(EventArgs e)
		{
			//
			// CODEGEN: This call is required by the ASP.NET Web Form Designer.
			//
			InitializeComponent();
			base.OnInit(e);
		}
		
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{    
		}
		#endregion

		protected void btnReturn_Click(object sender, System.EventArgs e)
		{
			String sRetURL = Session["waterrent_pay_h5_RetURL"].ToString();
			Response.Redirect(@sRetURL);
		}

        protected void btnPay_Click(object sender, System.EventArgs e)
        {
            // The checkbox states do not change between the two calls, so the session value and
            // the fee parameter carry the same total.
            Session["PayFee"] = Get_WaterRent();   //支付页按此收费
            string sRURL = "../PayApi/WxPayApi/wxpayapi.aspx?fee=" + Get_WaterRent() + "&uid=" + lblBuildingCode.Text + "&oid=" + lblOwnerId.Text;
            Response.Redirect(sRURL);
        }

        protected void DataGrid_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Both handlers recompute the total from the current checkbox states.
            lblWaterRent.Text = "待缴水费：" + Get_WaterRent(); lblWaterRent.Visible = true;
        }

        protected void SelectCheckBox_CheckedChanged(object sender, System.EventArgs e)
        {
            lblWaterRent.Text = "待缴水费：" + Get_WaterRent(); lblWaterRent.Visible = true;
        }
	}
}
