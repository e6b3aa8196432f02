/*
 * Menu control that shows or hides admin links according to the nUserPower session value. A
 * bManager value of "-1" raises the user to level "2" whatever their stored power. Levels "0", "1"
 * and "2" open more links in turn. hlkDocList is not changed here, and btnDisp leads to the admin
 * login page.
 */
namespace WebVote.WebData
{
	using System;
	using System.Web;
	using System.Web.UI.WebControls;
	using System.Web.UI.HtmlControls;

	/// <summary>
	///		userboardMenu 的摘要说明。
	/// </summary>
	public class userboardMenu : System.Web.UI.UserControl
	{
		protected System.Web.UI.WebControls.Label lblTitle;
		protected System.Web.UI.WebControls.Label lblNote;
		protected System.Web.UI.WebControls.Button btnDisp;
		protected System.Web.UI.HtmlControls.HtmlTable TABLE3;

		protected System.Web.UI.WebControls.HyperLink hlkOwnerList;
		protected System.Web.UI.WebControls.HyperLink hlkDocList;
        protected System.Web.UI.WebControls.HyperLink hlkOwnerSum;
        protected System.Web.UI.WebControls.HyperLink hlkBuildingNoList;
        protected System.Web.UI.WebControls.HyperLink hlkRoomNoList;
        protected System.Web.UI.WebControls.HyperLink hlkUnitNoList;

		protected void Page_Load(object sender, System.EventArgs e)
		{

            // Both session values must be set, because ToString on a missing one throws before any
            // link is touched.
            string	nUserPower=Session["nUserPower"].ToString() ;
            string bManager = Session["bManager"].ToString() ;
            if (bManager == "-1") nUserPower = "2";
			// Level "0" shows only the owner sum, "1" adds the owner list, and "2" also shows the
			// building, room and unit lists. Any other value matches no case and leaves every link
			// as the markup set it.
			switch(nUserPower)
			{
                case "0":
                    hlkBuildingNoList.Visible = false;
                    hlkRoomNoList.Visible = false;
                    hlkUnitNoList.Visible = false;

                    hlkOwnerSum.Visible = true;
                    hlkOwnerList.Visible = false;
                    break;
				case "1":
                    hlkBuildingNoList.Visible = false;
                    hlkRoomNoList.Visible = false;
                    hlkUnitNoList.Visible = false;

                    hlkOwnerSum.Visible = true;
                    hlkOwnerList.Visible = true;
					break;
				case "2":
                    hlkBuildingNoList.Visible = true;
                    hlkRoomNoList.Visible = true;
                    hlkUnitNoList.Visible = true;

                    hlkOwnerSum.Visible = true;
                    hlkOwnerList.Visible = true;

					break;
			}
		}

		protected void btnDisp_Click(object sender, System.EventArgs e)
		{
			Response.Redirect("../AboutAdmin/login.aspx");
		}
	}
}
