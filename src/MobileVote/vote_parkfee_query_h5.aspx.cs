/*
 * Looks up parking-fee rows for the building in session by car number, unit number or parking
 * number. Page_Load records this page's address as the return URL for the detail and list pages.
 * On first load it restores the car number remembered in session and runs the query. Show_Table
 * reads the three text boxes through Fill_QueryCond and queries only when at least one is filled.
 */
using System;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;


using WebClassOne;

namespace WebVote.MobileVote
{
    public partial class vote_parkfee_query_h5 : System.Web.UI.Page
    {
        public AboutCar car = new AboutCar();
        public string sCarNumber; public string sUnitNo; public string sParkNo; public string sBuilding;

        protected void Page_Load(object sender, EventArgs e)
        {
            // Both keys point back to this page, query string included, so the detail and list
            // pages can return here.
            Session["vote_parkfee_detail_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["vote_parkfee_list_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            // Pressing Enter in any text box triggers the query button.
            Form.DefaultButton = btnQuery.UniqueID;

            if (!IsPostBack)
            {
                // Without a building in session, the page only writes a script that closes the
                // window.
                if (Session["Building"] == null)
                    Response.Write("<script>window.opener=null;window.close();</script>");
                else
                {
                    sBuilding = Session["Building"].ToString();
                    // The last car number searched is restored, so revisiting the page reruns that
                    // query.
                    if (Session["carnumber"] != null)
                    {
                        this.txtCarNumber.Text = Session["carnumber"].ToString();
                    }

                    tabDsp.Visible = true;

                    Show_Table();
                }
            }
        }

        public void Show_Table()
        {
            Fill_QueryCond();


            // TextBox.Text is never null, so when all three boxes are empty the grid is not bound
            // and keeps what view state held.
            if (sCarNumber != "" || sParkNo != "" || sUnitNo != "")
            {
                // Empty boxes are passed as empty strings along with the filled ones.
                DataSet myDS = car.CarFeeList_Query("CarFeeList", sBuilding, sCarNumber, sUnitNo, sParkNo);
                this.DataGrid.DataSource = myDS.Tables[0];
                this.DataGrid.DataBind();
            }

        }
        /// <summary>
        /// Reads Session Building again on each call, so a postback after the session has lost it
        /// throws here.
        /// </summary>
        public void Fill_QueryCond()
        {
            sBuilding = Session["Building"].ToString();
            sCarNumber = this.txtCarNumber.Text.ToString();
            sUnitNo = this.txtUnitNo.Text.ToString();
            sParkNo = this.txtParkNo.Text.ToString();
        }

        #region Web 窗体设计器生成的代码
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

        protected void btnReturn_Click(object sender, EventArgs e)
        {
            // This page never writes this key; it reads the value some other page stored there.
            string RetUrl = Session["vote_parkfee_query_h5_RetURL"].ToString();
            Response.Redirect(RetUrl);
        }

        protected void btnQuery_Click(object sender, EventArgs e)
        {
            Show_Table();
            // Saved after the query, so the value is restored on the next first load.
            Session["carnumber"] = this.txtCarNumber.Text.ToString();

        }
        


    }
}
