/*
 * Adds a unit code for the current building, built from a building number, a floor and a room.
 * Page_Load sends users without a jusername session entry to login and refreshes the building
 * fields from session on every request. On first load it also fills both dropdowns from AboutVote
 * code lists. Three change handlers rebuild a preview of the code in txtUnitNo, and btnOK_Click
 * checks the floor, builds the same code again and inserts it.
 */
using System;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Data; 
using System.Data.SqlClient;

using WebClassOne;

namespace WebVote.WebVote
{
    public class vote_unitnolist_add : System.Web.UI.Page
    {
        protected HtmlForm Form1;
        protected Button Button1;
        protected HtmlTable TABLE1;
        protected Label lblBuilding;
        protected TextBox txtBuilding;
        protected TextBox txtBuildingCode;
        protected Label lblBuildingNo;
        protected DropDownList ddlBuildingNo;
        protected Label lblFloor;
        protected TextBox txtFloor;
        protected Label lblRoomNo;
        protected DropDownList ddlRoomNo;
        protected Label lblUnitNo;
        protected TextBox txtUnitNo;
        protected Button btnOK;
        protected Label Label6;
        protected HtmlTable TABLE2;
        protected HyperLink HyperLink2;
        protected Button btnReturn2;

        public AboutSpell clsSpell = new AboutSpell();
        public AboutVote vote = new AboutVote();
        
        public int AddResult = 0;
        public int result = 0;

        protected void Page_Load(System.Object sender, EventArgs e)
        {            
            if (Session["jusername"] == null)
            {
                Response.Redirect("login.aspx");
            }
            else
            {
                string sBuilding = Session["Building"].ToString();
                txtBuilding.Text = sBuilding;
                txtBuildingCode.Text = Session["BuildingCode"].ToString();
                if (!Page.IsPostBack)
                {
                    DataSet ds = new DataSet();
                    // Building numbers show the tName column but submit tCode, so the unit code
                    // uses the code and not the display name.
                    ds = vote.Code_List("tBuildingNo",sBuilding,"","");
                    ddlBuildingNo.DataSource = ds.Tables[0].DefaultView;
                    ddlBuildingNo.DataTextField = ds.Tables[0].Columns["tName"].ToString();
                    ddlBuildingNo.DataValueField = ds.Tables[0].Columns["tCode"].ToString();
                    ddlBuildingNo.DataBind();
                    ddlBuildingNo.Dispose();

                    DataSet ds1 = new DataSet();
                    // Rooms use tName for both text and value, so the room part of the unit code
                    // is the room's name.
                    ds1 = vote.Code_List("tRoomNo", sBuilding, "", "");
                    ddlRoomNo.DataSource = ds1.Tables[0].DefaultView;
                    ddlRoomNo.DataTextField = ds1.Tables[0].Columns["tName"].ToString();
                    ddlRoomNo.DataValueField = ds1.Tables[0].Columns["tName"].ToString();
                    ddlRoomNo.DataBind();
                    ddlRoomNo.Dispose();
                }
            }
        }

        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: This call is required by the ASP.NET Web Form Designer.
            //
            InitializeComponent();
            base.OnInit(e);
        }
        
        /// <summary>
        ///		Required method for Designer support - do not modify
        ///		the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {    

        }
        protected void btnOK_Click(object sender, EventArgs e)
        {
            
            // The code is rebuilt here from the controls instead of being read from txtUnitNo, so
            // the preview box is not what gets stored; building code A, floor 3 and room 01 give
            // A301.
            string buildingno = ddlBuildingNo.SelectedValue.ToString();
            string floor = txtFloor.Text.ToString();
            string roomno = ddlRoomNo.SelectedItem.Value.ToString();
            string unitcode = buildingno + floor + roomno;
            string building = txtBuilding.Text.ToString();
            string buildingcode = txtBuildingCode.Text.ToString();
            int ifloor = 0;//判断输入框是否数字
            // int.TryParse accepts a leading sign and surrounding spaces, so -1 passes, while 3F
            // or an empty box is refused with the floor message.
            bool isNum = int.TryParse(floor, out ifloor);
            if (!isNum)
            {
                Label6.Text = "楼层必须输入数字";
                return;
            }
            if (unitcode.TrimEnd() == "")
            {
                this.Label6.Text = "请输入栋室号";
                return;
            }
            AddResult = vote.UnitNo_Insert(buildingno, floor, roomno, unitcode, building, buildingcode);
            // Only 1 counts as success and returns to the unit list; any other result goes to the
            // login page.
            if (AddResult == 1)
            {
                this.Label6.Text = "添加成功，";

                Response.Redirect("vote_unitnolist.aspx");
            }
            else
            {
                 Response.Redirect("login.aspx");
            }
            

        }
//以下计算（跳动）业主和楼层号以及房间名和栋室序号的函数 2008年09月17日加入

        protected void ddlBuildingNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The preview joins the same three values, in the same order, as btnOK_Click.
            txtUnitNo.Text = ddlBuildingNo.SelectedValue.ToString() + txtFloor.Text.ToString() + ddlRoomNo.SelectedValue.ToString();  
        }

        protected void txtFloor_TextChanged(object sender, EventArgs e)
        {
            // Typing a floor refreshes the same preview without checking it, so non-digits show
            // there until btnOK_Click refuses them.
            txtUnitNo.Text = ddlBuildingNo.SelectedValue.ToString() + txtFloor.Text.ToString() + ddlRoomNo.SelectedValue.ToString();  
        }

        protected void ddlRoomNo_SelectedIndexChanged(object sender, EventArgs e)
        {
            txtUnitNo.Text = ddlBuildingNo.SelectedValue.ToString() + txtFloor.Text.ToString() + ddlRoomNo.SelectedValue.ToString();  
        }
//以上计算业主编号的函数 2008年09月17日加入

        protected void btnReturn_Click(object sender, EventArgs e)
        {           
            // Returns to the unit list without saving.
            Response.Redirect("vote_unitnolist.aspx");
        }

    }
}
