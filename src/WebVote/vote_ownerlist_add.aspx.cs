/*
 * Adds one owner record for the building held in session. Page_Load requires a jusername session
 * entry and copies the session building name and code into their text boxes on every request. On
 * first load it fills the building number, room, unit and kind dropdowns from that building's code
 * tables. btnOK_Click reads the form, maps the dropdown codes, checks floor, name and two
 * duplicate rules through AboutVote, then calls Owner_Insert and redirects.
 * ddlUnitNo_SelectedIndexChanged keeps building number, room and floor in line with the chosen
 * unit.
 */
using System;
using System.Data;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;

namespace WebVote.WebVote
{
    public class vote_ownerlist_add : System.Web.UI.Page
    {
        protected System.Web.UI.HtmlControls.HtmlForm Form1;
        protected System.Web.UI.HtmlControls.HtmlTable TABLE1;
        protected System.Web.UI.WebControls.Label lblBuilding;
        protected System.Web.UI.WebControls.TextBox txtBuilding;
        protected System.Web.UI.WebControls.TextBox txtBuildingCode;
        protected System.Web.UI.WebControls.Label lblName;
        protected System.Web.UI.WebControls.TextBox txtName;
        protected System.Web.UI.WebControls.Label lblNickName;
        protected System.Web.UI.WebControls.TextBox txtNickName;
        protected System.Web.UI.WebControls.Label lblMobile;
        protected System.Web.UI.WebControls.TextBox txtMobile;
        protected System.Web.UI.WebControls.TextBox txtPassword;
        protected System.Web.UI.WebControls.TextBox txtIdentifyCode;
        protected System.Web.UI.WebControls.Label lblRemark;
        protected System.Web.UI.WebControls.TextBox txtRemark;
        protected System.Web.UI.WebControls.Label lblOwnerList;
        protected System.Web.UI.WebControls.TextBox txtOwnerList;
        protected System.Web.UI.WebControls.Label lblManager;
        protected System.Web.UI.WebControls.DropDownList ddlManager;
        protected System.Web.UI.WebControls.Label lblVote;
        protected System.Web.UI.WebControls.DropDownList ddlVote;
        protected System.Web.UI.WebControls.Label lblBuildingNo;
        protected System.Web.UI.WebControls.DropDownList ddlBuildingNo;
        protected System.Web.UI.WebControls.Label lblFloor;
        protected System.Web.UI.WebControls.TextBox txtFloor;
        protected System.Web.UI.WebControls.Label lblRoomNo;
        protected System.Web.UI.WebControls.DropDownList ddlRoomNo;
        protected System.Web.UI.WebControls.Label lblUnitNo;
        protected System.Web.UI.WebControls.DropDownList ddlUnitNo;
        protected System.Web.UI.WebControls.Label lblArea;
        protected System.Web.UI.WebControls.TextBox txtArea;
        protected System.Web.UI.WebControls.Label lblKind;
        protected System.Web.UI.WebControls.DropDownList ddlKind;
        protected System.Web.UI.WebControls.Label lblAmount1;
        protected System.Web.UI.WebControls.TextBox txtAmount1;
        protected System.Web.UI.WebControls.Label lblAmount2;
        protected System.Web.UI.WebControls.TextBox txtAmount2;
        protected System.Web.UI.WebControls.Label lblAmount3;
        protected System.Web.UI.WebControls.TextBox txtAmount3;
        protected System.Web.UI.WebControls.Label lblAmount4;
        protected System.Web.UI.WebControls.TextBox txtAmount4;
        protected System.Web.UI.WebControls.Label lblUserPower;
        protected System.Web.UI.WebControls.DropDownList ddlUserPower;
        protected System.Web.UI.WebControls.Button btnOK;
        protected System.Web.UI.WebControls.Label Label6;
        protected System.Web.UI.HtmlControls.HtmlTable TABLE2;
        protected System.Web.UI.WebControls.HyperLink HyperLink2;
        protected System.Web.UI.WebControls.HyperLink HyperLink1;

        public int result;
        public int AddResult;
        public AboutSpell clsSpell = new AboutSpell();
        public AboutVote vote = new AboutVote();

        protected void Page_Load(object sender, System.EventArgs e)
        {
            if (Session["jusername"] == null)
            {
                Response.Redirect("login.aspx");
            }
            else
            {
                // Page_Load runs before the button handler, so btnOK always reads the building
                // values from session, replacing anything typed into those boxes.
                string sBuilding = Session["Building"].ToString();
                txtBuilding.Text = sBuilding;
                txtBuildingCode.Text = Session["BuildingCode"].ToString();
                if (!IsPostBack)
                {
                    //对下拉框进行处理
                    DataSet ds = new DataSet();
                    // The building number list shows tName and posts tCode, while the room, unit
                    // and kind lists post their names.
                    ds = vote.Code_List("tBuildingNo", sBuilding, "", "");
                    ddlBuildingNo.DataSource = ds.Tables[0].DefaultView;
                    ddlBuildingNo.DataTextField = ds.Tables[0].Columns["tName"].ToString();
                    ddlBuildingNo.DataValueField = ds.Tables[0].Columns["tCode"].ToString();
                    ddlBuildingNo.DataBind();
                    ddlBuildingNo.Dispose();

                    DataSet ds1 = new DataSet();
                    ds1 = vote.Code_List("tRoomNo", sBuilding, "", "");
                    ddlRoomNo.DataSource = ds1.Tables[0].DefaultView;
                    ddlRoomNo.DataTextField = ds1.Tables[0].Columns["tName"].ToString();
                    ddlRoomNo.DataValueField = ds1.Tables[0].Columns["tName"].ToString();
                    ddlRoomNo.DataBind();
                    ddlRoomNo.Dispose();
                    
                    DataSet ds2 = new DataSet();
                    // Unit values are the tUnitNo text, which ddlUnitNo_SelectedIndexChanged
                    // passes to UnitNo_Detail.
                    ds2 = vote.UnitNo_List_Query("tUnitNo", sBuilding, "");
                    ddlUnitNo.DataSource = ds2.Tables[0].DefaultView;
                    ddlUnitNo.DataTextField = ds2.Tables[0].Columns["tUnitNo"].ToString();
                    ddlUnitNo.DataValueField = ds2.Tables[0].Columns["tUnitNo"].ToString();
                    ddlUnitNo.DataBind();
                    ddlUnitNo.Dispose();

                    DataSet ds3 = new DataSet();
                    ds3 = vote.Code_List("tKind", sBuilding, "", "");
                    ddlKind.DataSource = ds3.Tables[0].DefaultView;
                    ddlKind.DataTextField = ds3.Tables[0].Columns["tName"].ToString();
                    ddlKind.DataValueField = ds3.Tables[0].Columns["tName"].ToString();
                    ddlKind.DataBind();
                    ddlKind.Dispose();
                }
            }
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

        protected void btnOK_Click(object sender, EventArgs e)
        {
            // Name and nickname are upper-cased before both the duplicate checks and the insert.
            string sName = txtName.Text.ToString().ToUpper();
            string sNickName = txtNickName.Text.ToString().ToUpper();
            string sMobile = txtMobile.Text.ToString();
            string sPassword = txtPassword.Text.ToString();
            string sIdentifyCode = txtIdentifyCode.Text.ToString();
            string sBuildingNo = ddlBuildingNo.SelectedValue.ToString();
            string sFloor = txtFloor.Text.ToString();
            string sRoomNo = ddlRoomNo.SelectedItem.Value.ToString();
            string sUnitNo = ddlUnitNo.SelectedItem.Value.ToString();
            string sRemark = txtRemark.Text.ToString();
            // The building code is upper-cased, but the building name is not.
            string sBuildingCode = txtBuildingCode.Text.ToString().ToUpper();
            string sBuilding = txtBuilding.Text.ToString();

            string sManager = ddlManager.SelectedItem.Value.ToString();
            // Manager choice 1 is stored as -1 and 2 as 0; any other value passes through
            // unchanged.
            switch (sManager)
            {
                case "1":
                    sManager = "-1";
                    break;
                case "2":
                    sManager = "0";
                    break;
                
            }
            string sArea = txtArea.Text.ToString();
            string sAmount1 = txtAmount1.Text.ToString();
            string sAmount2 = txtAmount2.Text.ToString();
            string sAmount3 = txtAmount3.Text.ToString();
            string sAmount4 = txtAmount4.Text.ToString();
            string sKind = ddlKind.SelectedItem.Value.ToString();


            string sVote = ddlVote.SelectedItem.Value.ToString();
            
            // The vote choice uses the same mapping; -1 is the value the vote duplicate check
            // below looks for.
            switch (sVote)
            {
                case "1":
                    sVote = "-1";
                    break;
                case "2":
                    sVote = "0";
                    break;
                
            }

            string sOwnerList = txtOwnerList.Text.ToString();
            string sOper = Session["jusername"].ToString();
            string sOperDate = System.Convert.ToDateTime(System.DateTime.Now).ToString("yyyy-MM-dd HH:mm:ss");
            // Fixed values passed for import origin, import date and row; sExcelRow -1 is also
            // passed to both duplicate checks.
            string sImportFrom = "0";
            string sImportDate = "0";
            string sExcelRow = "-1";

            //检查'是否为空填写是否正确
            int iFloor = 0;
            // The floor must parse as an Int32: 12 passes, while 12A or an empty box fails. Only
            // the string form is stored.
            bool IsInt = int.TryParse(sFloor, out iFloor);
            if (IsInt == false)
                { Label6.Text = "楼层必须输入数字"; }
            else 
            {
                // The checks run in order and the first failure sets Label6 and stops: a blank
                // name (TrimEnd(null) strips trailing whitespace), then a duplicate of building,
                // unit, name and mobile, then, for a vote holder, a second vote holder in the same
                // unit.
                if (sName.TrimEnd(null) == "")
                { 
                    Label6.Text = "请输入业主姓名"; 
                }
                else if (vote.Get_Mobile_Double(sExcelRow, sBuilding, sUnitNo, sName, sMobile)) { Label6.Text = "小区+栋室号+用户名+手机号不能重复"; }
                else if (sVote == "-1" && vote.Get_Vote_Double(sExcelRow, sBuilding, sUnitNo, "-1"))
                { Label6.Text = "小区+栋室号+投票权不能重复"; }
                else
                {

                    // Convert.ToInt32 throws FormatException if the user power value is not
                    // numeric.
                    AddResult = vote.Owner_Insert(sName, sNickName, sMobile, sPassword, sIdentifyCode, sBuildingNo,
                        sFloor, sRoomNo, sUnitNo, sRemark, sManager, sBuildingCode, sBuilding, sArea, sVote, sOwnerList,
                        sImportFrom, sImportDate, sAmount1, sAmount2, sAmount3, sAmount4, sKind, System.Convert.ToInt32(ddlUserPower.SelectedValue.Trim()),
                        sOper, sOperDate);
                    // A result of 1 goes to the owner list; any other result sends the browser to
                    // login.aspx.
                    if (AddResult == 1)
                    {
                        Label6.Text = "文件添加成功，";
                        Response.Redirect("vote_ownerlist.aspx");
                    }
                    else
                    {
                        Response.Redirect("login.aspx");
                    }
                }
            }
        }

        protected void ddlUnitNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            string sUnitNo = ddlUnitNo.SelectedValue.ToString();
            
            DataSet ds1 = new DataSet();
            // The unit must exist, because Rows[0] is read directly.
            ds1 = vote.UnitNo_Detail("tUnitNo", sUnitNo);

            // tBuildingNo must match a building code and tRoom a room name, since those are the
            // list values; setting SelectedValue to a value not in the list throws
            // ArgumentOutOfRangeException.
            ddlBuildingNo.SelectedValue = ds1.Tables[0].Rows[0]["tBuildingNo"].ToString();
            ddlRoomNo.SelectedValue = ds1.Tables[0].Rows[0]["tRoom"].ToString();
            txtFloor.Text = ds1.Tables[0].Rows[0]["tFloor"].ToString();
        }
    }

}
