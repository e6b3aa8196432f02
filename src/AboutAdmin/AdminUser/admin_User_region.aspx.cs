/*
 * Shows one operator record, chosen by the id query value, and ticks the grid rows whose third
 * cell appears in that operator's stored district string, so an admin can review and change the
 * selection. Page_Load turns away requests with no loginname in session; on first load it
 * positions the district dropdown and calls Show_Table. Show_Table reads the record through
 * recoredit, checks that the session user may see it, fills the labels and counts the ticked rows.
 * btnOK_Click runs Show_Table again. Button1_Click collects the ticked rows into a comma-separated
 * string and redirects to the edit page for the same id.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;
using System.Web.UI.WebControls.WebParts;

namespace WebVote.AboutAdmin.AdminUser
{
    public class admin_User_region : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlTable TABLE1;
        protected System.Web.UI.WebControls.Label Label1;
        protected System.Web.UI.WebControls.Label tUserName;
        protected System.Web.UI.WebControls.Label lblRemark;
        protected System.Web.UI.WebControls.Label tNote;
        protected System.Web.UI.WebControls.Label Label2;
        protected System.Web.UI.HtmlControls.HtmlTable TABLE3;
        protected System.Web.UI.WebControls.Label lblDistrict;
        protected System.Web.UI.WebControls.DropDownList ddlDistrict;
        protected System.Web.UI.WebControls.Button btnOK;
        protected System.Web.UI.WebControls.Label lblRegionList;
        protected System.Web.UI.WebControls.DataGrid DataGrid;
        protected System.Web.UI.WebControls.Label lblTotal;
        protected System.Web.UI.WebControls.Label lblSelect;
        protected System.Web.UI.WebControls.Button Button1;
        protected System.Web.UI.WebControls.Label lblDistrictList;
        protected System.Web.UI.WebControls.Label eid;
        protected System.Web.UI.WebControls.Label eword;
        protected System.Web.UI.HtmlControls.HtmlTable TABLE2;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.WebControls.HyperLink HyperLink2;
        protected System.Web.UI.WebControls.HyperLink HyperLink1;

        /// <summary>
        /// Data access object for user records; Show_Table calls its UserEdit with the id from the
        /// query string.
        /// </summary>
        public AboutUserN recoredit = new AboutUserN();
        public string sModel = "";
        public string sDistrict = "全部";
        public string sRegion = "全部";
        public string sBlock = "";
      
        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (Session["loginname"] != null)
            { }
            else
            {
                // Response.Redirect with one argument ends the request, so the rest of Page_Load
                // never runs for a visitor without a session login.
                Response.Redirect("../logine.aspx");
            }
            // Only the first request fills the page; on postbacks the check states come from the
            // posted form and the button handlers run instead.
            if (!IsPostBack)
            {
                // Unless sBlock is 全市, the dropdown is positioned on the item whose value equals
                // sBlock; otherwise its Text is set to 全部.
                if (sBlock != "全市")
                    ddlDistrict.SelectedValue = sBlock;
                else
                    ddlDistrict.Text = "全部";
                // sDistrict takes sBlock here, but Show_Table overwrites it with the dropdown's
                // selected text.
                sDistrict = sBlock; Show_Table();
            }
        }
        //对指定的用户设置权限信息
        public void Show_Table()
        {
            DataSet dsReapterl = new DataSet();
            // Convert.ToInt32 throws FormatException on a non-numeric id and turns a missing id
            // into 0; the lines below read Rows[0], so the query must return a row.
            dsReapterl = recoredit.UserEdit(System.Convert.ToInt32(Request.QueryString["id"]), "tUser");
            //同列表:系统管理员可改全部,其他管理员只改区域权限含其名的操作员
            if (Session["loginname"].ToString() != "系统管理员" && dsReapterl.Tables[0].Rows[0]["tUserDistrict"].ToString().IndexOf(Session["loginname"].ToString()) < 0)
            {
                // The check is a plain substring search for the login name inside tUserDistrict,
                // so any occurrence grants access; failing it ends the request through the
                // redirect.
                Response.Redirect("../logine.aspx");
            }
            // Columns 0 to 2 are read by position and tNote by name; the id in eid is what
            // Button1_Click later uses to build its links.
            eid.Text = dsReapterl.Tables[0].Rows[0][0].ToString();
            eword.Text = dsReapterl.Tables[0].Rows[0][2].ToString();
            tUserName.Text = dsReapterl.Tables[0].Rows[0][1].ToString();
            tNote.Text = dsReapterl.Tables[0].Rows[0]["tNote"].ToString();
            //设置街道范围
            string sDis = dsReapterl.Tables[0].Rows[0]["tUserDistrict"].ToString();
            DataSet ds = new DataSet();
            ds.Tables.Add();
          
            sDistrict = ddlDistrict.SelectedItem.Text.ToString();
            int iTotal = ds.Tables[0].Rows.Count;
            int iSelect = 0;

            // Each row is ticked when its third cell, wrapped in asterisks, occurs in sDis. With
            // sDis *A*B*, a row showing B is ticked, but a row showing AB is not, because *AB*
            // does not occur.
            foreach (DataGridItem myDItem in DataGrid.Items)
            {
                // The checkbox is looked up by its id, SelectCheckBox, inside each row's template.
                CheckBox myCheck = (CheckBox)myDItem.FindControl("SelectCheckBox");
                int tempindex = sDis.IndexOf("*" + myDItem.Cells[2].Text + "*");
                if (tempindex >= 0)
                {
                    myCheck.Checked = true;
                    iSelect = iSelect + 1;
                }
            }
            // iSelect counts only the rows this pass ticked; boxes that were already checked but
            // don't match are left as they are and not counted.
            lblTotal.Text = "总记录： " + iTotal.ToString();
            lblSelect.Text = "被选定记录：" + iSelect.ToString();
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

        protected void Button1_Click(object sender, EventArgs e)
        {
            // sDis collects the third cell of each ticked row, each followed by a comma.
            string sDis = "";
           

            sDistrict = ddlDistrict.SelectedItem.Text.ToString();
           
            foreach (DataGridItem myDItem in DataGrid.Items)
            {
                CheckBox myCheck = (CheckBox)myDItem.FindControl("SelectCheckBox");
                // Rows that have no SelectCheckBox control are skipped.
                if (myCheck != null)
                {
                    if (myCheck.Checked == true)
                    {
                        sDis = sDis + myDItem.Cells[2].Text + ",";
                    }
                }
            }
            if (sDis != "")
            {
                // Cuts the trailing comma: ticked rows A and C give A,C, to A,C. With nothing
                // ticked the string stays empty.
                sDis = sDis.Substring(0, sDis.Length - 1);
            }

            // Hides the selection table and shows the result table that holds Label6 and the two
            // links.
            TABLE1.Visible = false;
            TABLE2.Visible = true;

            int AddResult = 1;
            if (AddResult == 1)  
            {
                // HyperLink2 points back to this page for the same operator id.
                HyperLink2.NavigateUrl = "admin_User_region.aspx?id=" + eid.Text.ToString();
                Label6.Text = "街道权限编辑成功，";
                string url = "admin_User_edit.aspx?id=" + eid.Text.ToString();
                // The redirect sends the browser to the edit page for the same operator id and
                // ends the request.
                Response.Redirect(url);
            }
            else {
                Response.Redirect("../login.aspx");
            }
            
        }

        /// <summary>
        /// Re-reads the record, reapplies the access check and re-ticks the rows from the stored
        /// district string.
        /// </summary>
        protected void btnOK_Click(object sender, EventArgs e)
        {
            Show_Table();
        }

        protected void ddlDistrict_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
    } 
}
