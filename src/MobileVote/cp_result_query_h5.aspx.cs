/*
 * Shows a filtered list of evaluation results for the signed-in user's building, defaulting on
 * first load to the last 14 days. Page_Load sets the default range and draws the grid once. On
 * postbacks the grid is redrawn only by btnQuery_Click. Show_Table always calls Fill_QueryCond
 * first, which copies session values and the current form selections into the public fields that
 * are passed to evaluation.EvaluationRecord_Result. The calendar buttons and SelectionChanged
 * handlers keep each date text box and its calendar in step, using yyyy-MM-dd text.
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
	public class cp_result_query_h5 : System.Web.UI.Page
	{
		public WebClassOne.AboutEvaluation evaluation = new WebClassOne.AboutEvaluation();
		public String sBuilding = "";
		public String sBuildingCode = "";
		public String sCheckDate1;
		public String sCheckDate2;
        /// <summary>
        /// Has no initializer, so it stays null, and is passed as null, unless one of the
        /// rblProcessed items is selected.
        /// </summary>
        public String sProcessed;
        /// <summary>
        /// Default kept when neither rblDate item is selected, since Fill_QueryCond only overwrites
        /// it on a selection.
        /// </summary>
        public String sDateType = "发布日期";
		public String sUserName;

		protected System.Web.UI.HtmlControls.HtmlForm form1;
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.HtmlControls.HtmlTable tabDsp;
		protected System.Web.UI.WebControls.Label lblUserName;
		protected System.Web.UI.WebControls.RadioButtonList rblDate;
		protected System.Web.UI.WebControls.Label lblDateS;
		protected System.Web.UI.WebControls.TextBox txtCheckDateS;
		protected System.Web.UI.WebControls.Button btnSelectS;
		protected System.Web.UI.WebControls.Calendar calCheckDateS;
		protected System.Web.UI.WebControls.Label lblDateE;
		protected System.Web.UI.WebControls.TextBox txtCheckDateE;
		protected System.Web.UI.WebControls.Button btnSelectE;
		protected System.Web.UI.WebControls.Calendar calCheckDateE;
		protected System.Web.UI.WebControls.RadioButtonList rblProcessed;
		protected System.Web.UI.WebControls.Button btnReturn;
		protected System.Web.UI.WebControls.Button btnQuery;
		protected System.Web.UI.WebControls.DataGrid DataGrid;
		protected System.Web.UI.WebControls.Button btnReturn2;
		
		protected void Page_Load(object sender, System.EventArgs e)
		{	
			// 在此处放置用户代码以初始化页面

			Session["cp_result_add_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
			

			tabDsp.Visible = true;
			// On postbacks the text boxes keep their posted dates, and the grid is refreshed only
			// through btnQuery_Click.
			if (!IsPostBack)
			{
				// Start is 14 days before today and end is today, both as yyyy-MM-dd text that
				// Fill_QueryCond later reads back from the text boxes.
				sCheckDate1 = Convert.ToDateTime(DateTime.Now.AddDays(-14)).ToString("yyyy-MM-dd");
				sCheckDate2 = Convert.ToDateTime(DateTime.Now.AddDays(0)).ToString("yyyy-MM-dd");
				txtCheckDateS.Text = sCheckDate1;
				calCheckDateS.SelectedDate = Convert.ToDateTime(sCheckDate1);
				txtCheckDateE.Text = sCheckDate2;
				calCheckDateE.SelectedDate = Convert.ToDateTime(sCheckDate2);

				Show_Table();
				// Must follow Show_Table, because sUserName only gets its session value inside
				// Fill_QueryCond.
				lblUserName.Text = sUserName;
			}
		}

		public void Show_Table()
		{
			// Must come first: it loads the session values and form choices into the fields passed
			// below.
			Fill_QueryCond();

			DataSet ds;
			ds = evaluation.EvaluationRecord_Result("mySum",
				sDateType,
                sCheckDate1,
				sCheckDate2,
				sProcessed,
                sUserName,
				sBuildingCode);

			// Only the first table of the returned DataSet is bound.
			DataGrid.DataSource = ds.Tables[0] ;
			DataGrid.DataBind();
			DataGrid.Visible = true;
		}


        public void Fill_QueryCond()
        {
            // Calling ToString on a missing session entry throws NullReferenceException, so
            // BuildingCode, Building and Name must all be set before any query.
            sBuildingCode = Session["BuildingCode"].ToString();
            sBuilding = Session["Building"].ToString();
            sUserName = Session["Name"].ToString();

			sCheckDate1 = txtCheckDateS.Text.ToString();
			sCheckDate2 = txtCheckDateE.Text.ToString();

            Session["CheckDate1"] = sCheckDate1;
            Session["CheckDate2"] = sCheckDate2;


            // A new page object is built for each request, so with no selection the field keeps
            // its declared default.
            if (rblDate.Items[0].Selected == true)
            {
                sDateType = "发布日期";
            }
            else if (rblDate.Items[1].Selected == true)
            {
                sDateType = "整改日期";
            }

		    if (rblProcessed.Items[0].Selected == true)
            {
                sProcessed = "待整改";
            }
            else if (rblProcessed.Items[1].Selected == true)
            {
                sProcessed = "待审核";
            }
            else if (rblProcessed.Items[2].Selected == true)
            {
                sProcessed = "整改完成";
            }

        }

        protected void btnReturn_Click(object sender, EventArgs e)
		{
			String return_url;
			// Throws NullReferenceException if this session entry was never set.
			return_url = Session["cp_result_query_h5_RetURL"].ToString();
			Response.Redirect(return_url);
		}

		protected void btnChange_Click(object sender, System.EventArgs e)
		{
			Session["jusername"] = null;
			HttpCookie myCookie = new HttpCookie("MyCook");
			// An expiry in the past tells the browser to delete the cookie named MyCook.
			myCookie.Expires = DateTime.Now.AddDays(-1);
			Response.Cookies.Add(myCookie);
			Response.Redirect("cp_result_query_h5.aspx");
		}

		protected void calCheckDateS_SelectionChanged(object sender, System.EventArgs e)
		{
			txtCheckDateS.Text = calCheckDateS.SelectedDate.ToString("yyyy-MM-dd");
			// Hidden after a pick; btnSelectS_Click shows it again.
			calCheckDateS.Visible = false;
		}

		protected void calCheckDateE_SelectionChanged(object sender, System.EventArgs e)
		{
			txtCheckDateE.Text = calCheckDateE.SelectedDate.ToString("yyyy-MM-dd");
			calCheckDateE.Visible = false;
		}

		protected void btnSelectS_Click(object sender, System.EventArgs e)
		{
			// Convert.ToDateTime throws FormatException if the text box holds something that is
			// not a date.
			calCheckDateS.SelectedDate = Convert.ToDateTime(txtCheckDateS.Text.ToString());
			calCheckDateS.Visible = true;
		}

		protected void btnSelectE_Click(object sender, System.EventArgs e)
		{
			calCheckDateE.SelectedDate = Convert.ToDateTime(txtCheckDateE.Text.ToString());
			calCheckDateE.Visible = true;
		}

		protected void btnQuery_Click(object sender, System.EventArgs e)
		{
            Show_Table();
		}
	}
}
