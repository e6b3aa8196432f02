/*
 * Shows one repair request with its conversation log, and lets the viewer reply, attach photos,
 * video or audio, invite others, and close and rate the request. The request id comes from the
 * repairrequestid query value or else from session. It is kept in lblRepairRequestId, and every
 * postback handler reads it from there. Show_Table renders the log as chat-style HTML, with the
 * current user's entries on the right, others on the left, and content chosen by nType. Media
 * buttons prepare today's folders in Save_Para and hand over to upload pages, which return here
 * through URLs saved in Page_Load.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;
using System.Web.UI.HtmlControls;
using System.IO;

using WebClassOne;

namespace WebVote.MobileVote
{
	/// <summary>
	/// repair_detail_h5 的摘要说明。
	/// </summary>
    public class repair_detail_h5 : System.Web.UI.Page
    {
        /// <summary>
        /// Configured root for repair media files, with doubled backslashes collapsed to single
        /// ones.
        /// </summary>
        public string sRepairPicPath = System.Configuration.ConfigurationSettings.AppSettings["WebVote.repairPicPath"].ToString().Replace(@"\\", @"\");
        public AboutRepair repair = new AboutRepair();
        public AboutVote vote = new AboutVote();
        public string sRepairRequestId = "0";
        public string sOwnerId = "0";
        public string sCreateOper = "";
        public string sName = "";
        public string sUnitNo = "";               //楼层
        public string sNickName = "";
        public string sBuilding = "";
        public string sBuildingCode = "";
        public string sMobile = "";
        public string sTitle = "";
        public string sContent = "";
        public string sCreateDate = "";

        protected System.Web.UI.HtmlControls.HtmlForm Form2;
        protected System.Web.UI.WebControls.Label lblBuildingCode;
        protected System.Web.UI.WebControls.Label lblBuilding;
        protected System.Web.UI.HtmlControls.HtmlTable tabEdit;
        protected System.Web.UI.WebControls.Button btnReturn;
        protected System.Web.UI.WebControls.Label txtName;
        protected System.Web.UI.WebControls.Label lblCreateTime;
        protected System.Web.UI.WebControls.Label lblRepairRequestId;
        protected System.Web.UI.WebControls.Label txtUnitNo;
        protected System.Web.UI.WebControls.Label lblContent;
        protected System.Web.UI.WebControls.HyperLink hlkMobile;
        protected System.Web.UI.WebControls.Literal ltlRepairLog;
        protected System.Web.UI.WebControls.Label lblStatus;
        protected System.Web.UI.WebControls.Literal lblReply;
        protected System.Web.UI.HtmlControls.HtmlTable tabSend;
        protected System.Web.UI.WebControls.TextBox txtReply;
        protected System.Web.UI.WebControls.Button btnOK;
        protected System.Web.UI.WebControls.Button btnPic;
        protected System.Web.UI.WebControls.Button btnVedio;
        protected System.Web.UI.WebControls.Button btnRecorder;
        protected System.Web.UI.WebControls.Button btnInvite;
        protected System.Web.UI.HtmlControls.HtmlTable tabClose;
        protected System.Web.UI.WebControls.Button btnClose;
        protected System.Web.UI.HtmlControls.HtmlTable tabConfirm;
        protected System.Web.UI.WebControls.RadioButtonList rblScore;
        protected System.Web.UI.WebControls.Button btnConfirm;
        protected System.Web.UI.WebControls.Button btnReturn2;



        protected void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面
            this.Page.MaintainScrollPositionOnPostBack = true;
            // Each media page reads its own key to find its way back to this request.
            Session["repair_pic_disp_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["repair_user_add_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["repair_vedio_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();
            Session["repair_audio_h5_RetURL"] = Request.Url.AbsoluteUri.ToString();

            if (!IsPostBack)
            {
                // A query string id wins and is copied into session. Without one, the page reuses
                // the id kept in session, e.g. when a page redirects back without a
                // repairrequestid value.
                if (Request.QueryString["repairrequestid"] == null)
                {
                    sRepairRequestId = Convert.ToString(Session["RepairRequestId"]);
                }
                else
                {
                    sRepairRequestId = Request.QueryString["repairrequestid"].ToString() ?? "";
                    Session["RepairRequestId"] = sRepairRequestId;
                }
                lblRepairRequestId.Text = sRepairRequestId;

                DataSet Ds = repair.RepairRequest_Detail(sRepairRequestId);
                // With no matching request every label stays empty, but the log for the id is
                // still rendered.
                if (Ds.Tables[0].Rows.Count == 0)
                {
                }
                else
                {
                    sUnitNo = Ds.Tables[0].Rows[0]["tUnitNo"].ToString();
                    // Trimmed because it is compared with the trimmed session Name to decide who
                    // sees the close button.
                    sName = Ds.Tables[0].Rows[0]["tCreateOper"].ToString().Trim();
                    sMobile = Ds.Tables[0].Rows[0]["tMobile"].ToString();
                    sBuildingCode = Ds.Tables[0].Rows[0]["tBuildingCode"].ToString();
                    sBuilding = Ds.Tables[0].Rows[0]["tBuilding"].ToString();
                    sTitle = Ds.Tables[0].Rows[0]["tTitle"].ToString();
                    sContent = Ds.Tables[0].Rows[0]["tContent"].ToString();
                    sCreateDate = Convert.ToDateTime(Ds.Tables[0].Rows[0]["dCreateDate"]).ToString("yyyy-MM-dd HH:mm");

                    txtName.Text = sName;
                    txtUnitNo.Text = sUnitNo;
                    lblBuilding.Text = sBuilding;
                    lblBuildingCode.Text = sBuildingCode;
                    lblContent.Text = sContent;
                    lblCreateTime.Text = sName + " " + sCreateDate;
                    // Numbers of 11 or more characters show only the first three characters and
                    // the three at positions 8 to 10, e.g. 12345678901 becomes 123*****901.
                    // Shorter numbers are shown whole, and the tel: link always keeps the full
                    // number.
                    hlkMobile.Text = "联系电话：" + (sMobile.Length >= 11 ? sMobile.Substring(0, 3) + "*****" + sMobile.Substring(8, 3) : sMobile);
                    hlkMobile.NavigateUrl = "tel:" + sMobile;
                    
                    // A finished request hides the reply area and shows its score. An open one
                    // offers the close table only to its creator, and with no session Name the
                    // script tries to close the browser window instead.
                    if (Ds.Tables[0].Rows[0]["tStatus"].ToString().Trim()=="完成")
                    {
                        tabSend.Visible = false;
                        lblStatus.Text = "报修单已完成，得分：" + Ds.Tables[0].Rows[0]["tScore"].ToString().Trim();
                    }
                    else
                    {
                        if (Session["Name"] == null) Response.Write("<script>window.opener=null;window.close();</script>");
                        else
                        {
                            if (sName == Session["Name"].ToString().Trim())
                            {
                                tabClose.Visible = true;
                            }
                        }
                    }
                }
                Show_Table();
            }
        }

        /// <summary>
        /// Builds the whole log as one HTML string for ltlRepairLog. Each row gets a centred time
        /// line, then a two-cell table. For rows whose operator equals the session Name, the
        /// content cell comes first and the name and relation cell second, aligned right; other
        /// rows reverse the order and align left. Text content is HTML encoded. For media rows, the
        /// path from Get_RepairPic_PicPath becomes an image link, a video or an audio player.
        /// </summary>
        public void Show_Table()
        {
            string sOptions = "";
            // Convert.ToString turns a missing session Name into an empty string instead of
            // throwing.
            string UpdateOper = Convert.ToString(Session["Name"]).Trim();
            Fill_QueryCond();

            DataSet Ds = repair.RepairLog_List("RepairLog", sRepairRequestId);
            DataTable dts = Ds.Tables[0];
            sOptions = "";
            string sFileUrl = "";
            string thisTime = "";
            sOptions = "<div style=\"background-color: #EEEEEE\">";

            for (int i = 0; i < dts.Rows.Count; i++)
            {
                // The weekday name follows the server's current culture.
                string WeekDayStr = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.GetDayName(Convert.ToDateTime(dts.Rows[i]["dInputDate"]).DayOfWeek);
                thisTime = "<div align=\"center\" style=\"font-size: small; color: #808080;\"  >";
                // Age picks the time label. More than 4 whole days shows the full date, and 1 to 4
                // days shows the weekday name and time. Under a day shows just the time, prefixed
                // with 昨天 when the calendar day differs, e.g. an entry from 23:00 read at 08:00
                // the next morning.
                TimeSpan ts1 = DateTime.Now - Convert.ToDateTime(dts.Rows[i]["dInputDate"]);
                if (Convert.ToInt16(ts1.Days) > 4)
                    thisTime += Convert.ToDateTime(dts.Rows[i]["dInputDate"]).ToString("yyyy年M月d日 HH:mm");
                else if (Convert.ToInt16(ts1.Days) > 0)
                    thisTime += WeekDayStr + Convert.ToDateTime(dts.Rows[i]["dInputDate"]).ToString(" HH:mm");
                else
                { if (Convert.ToDateTime(dts.Rows[i]["dInputDate"]).ToString("M月d日") !=
	  DateTime.Now.ToString("M月d日"))
                        thisTime += Convert.ToDateTime(dts.Rows[i]["dInputDate"]).ToString("昨天 HH:mm");
                    else
                        thisTime += Convert.ToDateTime(dts.Rows[i]["dInputDate"]).ToString("HH:mm");
                }

                thisTime += "</div>";

                if (dts.Rows[i]["tInputOper"].ToString().Trim() == UpdateOper)
                {
                    thisTime += "<div align=\"right\">";
                    thisTime += "<table  border=\"0\" >";
                    thisTime += "<tr >";
                    thisTime += "<td >";
                    // nType 0 is text, 1 an image, 2 a video and 3 audio. Any other value adds no
                    // content but still gets the surrounding markup.
                    if (Convert.ToInt16(dts.Rows[i]["nType"]) == 0)
                    {

                        thisTime += "<div align=\"right\" style=\"font-size: 22px; background-color: #FFFFFF; color: #000000;\"  >";
                        thisTime += HttpUtility.HtmlEncode(dts.Rows[i]["tContent"].ToString().Trim());
                    }
                    else if (Convert.ToInt16(dts.Rows[i]["nType"]) == 1)
                    {
                        thisTime += "<div align=\"right\"  >";
                        sFileUrl = repair.Get_RepairPic_PicPath(dts.Rows[i]["iId"].ToString().Trim());
                        thisTime += "<a target=\"_blank\" ";
                        // The same stored path serves as the picfile query value and as the img
                        // src.
                        thisTime += "href=\"repair_pic_disp_h5.aspx?picfile=" + sFileUrl + "\">";
                        thisTime += string.Format("<img src='" + sFileUrl + "' Height='120px' Width='160px' >", i.ToString().PadLeft(4, '0'));
                        thisTime += "</a>";
                    }
                    else if (Convert.ToInt16(dts.Rows[i]["nType"]) == 2)
                    {
                        thisTime += "<div align=\"right\"  >";
                        sFileUrl = repair.Get_RepairPic_PicPath(dts.Rows[i]["iId"].ToString().Trim());
                        thisTime += "<video loop = 'loop' width='120px' height='160px' controls perload='auto'>";
                        thisTime += "<source src='" + sFileUrl + "' type='video/mp4'>";
                        thisTime += "</video>";

                    }
                    else if (Convert.ToInt16(dts.Rows[i]["nType"]) == 3)
                    {
                        thisTime += "<div align=\"right\"  >";
                        sFileUrl = repair.Get_RepairPic_PicPath(dts.Rows[i]["iId"].ToString().Trim());
                        thisTime += "<audio controls id='player' >";
                        thisTime += "<source src='" + sFileUrl + "' type='audio/mp3'>";
                        thisTime += "</audio>";
                    }


                    thisTime += "</div>";

                    thisTime += "</td>";
                    thisTime += "<td width=\"15%\">";
                    thisTime += "<div align=\"right\" style=\"font-size: 12px; background-color: #FFFFFF; color: #0000FF;\"  >";
                    thisTime += HttpUtility.HtmlEncode(dts.Rows[i]["tInputOper"].ToString().Trim());
                    thisTime += "</br>";
                    thisTime += HttpUtility.HtmlEncode(dts.Rows[i]["tRelation"].ToString().Trim());
                    thisTime += "</div>";

                }
                else
                {
                    thisTime += "<div align=\"left\">";
                    thisTime += "<table >";
                    thisTime += "<tr >";
                    thisTime += "<td  width=\"15%\">";
                    thisTime += "<div align=\"left\" style=\"font-size: 12px; background-color: #FFFFFF; color: #0000FF;\"  >";
                    thisTime += HttpUtility.HtmlEncode(dts.Rows[i]["tInputOper"].ToString().Trim());
                    thisTime += "</br>";
                    thisTime += HttpUtility.HtmlEncode(dts.Rows[i]["tRelation"].ToString().Trim());
                    thisTime += "</div>";
                    thisTime += "</td>";
                    thisTime += "<td >";
                    if (Convert.ToInt16(dts.Rows[i]["nType"]) == 0)
                    {

                        thisTime += "<div align=\"left\" style=\"font-size: 20px; background-color: #FFFFFF; color: #000000;\"  >";
                        thisTime += HttpUtility.HtmlEncode(dts.Rows[i]["tContent"].ToString().Trim());
                    }
                    else if (Convert.ToInt16(dts.Rows[i]["nType"]) == 1)
                    {
                        thisTime += "<div align=\"left\"  >";
                        sFileUrl = repair.Get_RepairPic_PicPath(dts.Rows[i]["iId"].ToString().Trim());
                        thisTime += "<a target=\"_blank\" ";
                        thisTime += "href=\"repair_pic_disp_h5.aspx?picfile=" + sFileUrl + "\">";
                        thisTime += string.Format("<img src='" + sFileUrl + "' Height='120px' Width='160px' >", i.ToString().PadLeft(4, '0'));
                        thisTime += "</a>";
                    }
                    else if (Convert.ToInt16(dts.Rows[i]["nType"]) == 2)
                    {
                        thisTime += "<div align=\"left\"  >";
                        sFileUrl = repair.Get_RepairPic_PicPath(dts.Rows[i]["iId"].ToString().Trim());
                        thisTime += "<video loop = 'loop' width='120px' height='160px' controls perload='auto'>";
                        thisTime += "<source src='" + sFileUrl + "' type='video/mp4'>";
                        thisTime += "</video>";

                    }
                    else if (Convert.ToInt16(dts.Rows[i]["nType"]) == 3)
                    {
                        thisTime += "<div align=\"left\"  >";
                        sFileUrl = repair.Get_RepairPic_PicPath(dts.Rows[i]["iId"].ToString().Trim());
                        thisTime += "<audio controls id='player' >";
                        thisTime += "<source src='" + sFileUrl + "' type='audio/mp3'>";
                        thisTime += "</audio>";
                    }

                    thisTime += "</div>";
                }
                thisTime += "</td>";
                thisTime += "</tr>";
                thisTime += "</table>";
                thisTime += "</div>";
                thisTime += "<br/>";

                if (Convert.ToInt16(dts.Rows[i]["nType"]) == 0) sOptions += thisTime;
                else if (sFileUrl != "") sOptions += thisTime;
            }

            sOptions += "</div>";
            ltlRepairLog.Text = sOptions;
            Ds = null;
            // Puts the cursor in the reply box after each render.
            txtReply.Focus();
        }

        public void Fill_QueryCond()
        {
            // Reads the id from the label, which keeps it in view state, because the field is
            // reset on each request.
            sRepairRequestId = lblRepairRequestId.Text.ToString();
        }


        /// <summary>
        /// Runs the designer hook before the base class raises Init.
        /// </summary>
        protected override void OnInit(EventArgs e)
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
        /// <summary>
        /// Adds a text reply of type "0", stamped with the session user, their relation and the
        /// current time to the second, then clears the box and re-renders the log. An empty reply
        /// only triggers an alert. With no session Name the window-closing script is written and
        /// nothing is saved.
        /// </summary>
        protected void btnOK_Click(object sender, System.EventArgs e)
        {
            sRepairRequestId = lblRepairRequestId.Text.ToString();
            if (Session["Name"] == null) { Response.Write("<script>window.opener=null;window.close();</script>"); return; }
            string sName = Session["Name"].ToString().Trim();
            string sRelation = Convert.ToString(Session["Relation"]).Trim();
            string sInputOper = sName;
            string sContent = txtReply.Text.ToString();
            string sInputDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            int i = 0;
            string sErrorMsg = "";
            if (sContent == "") sErrorMsg += "回复内容不能为空，请重新输入。";
            if (sErrorMsg == "")
            {
                i = repair.RepairLog_Insert(sRepairRequestId, sInputOper, sInputDate, sRelation, sContent, "0");
                if (i == 1)
                {
                    txtReply.Text = "";
                    //显示回复记录
                    Show_Table();
                }
            }
            else { Response.Write("<script>alert('" + sErrorMsg + "')</script>"); } //此处弹出报警提示窗口
        }

        /// <summary>
        /// Without a stored return URL the page tries to close its window instead of redirecting.
        /// </summary>
        protected void btnReturn_Click(object sender, System.EventArgs e)
        {
            if (Session["repair_detail_h5_RetURL"] == null) Response.Write("<script>window.opener=null;window.close();</script>");
            else
            {
                string RetURL = Session["repair_detail_h5_RetURL"].ToString();
                Response.Redirect(RetURL);
            }
        }

        /// <summary>
        /// Maps the selected rating item 0 to 4 to its rating text and stores it on the request;
        /// with no item selected the value sent is "100". After exactly one updated row it either
        /// closes the window or returns to the stored URL. On any other count it stays on the page.
        /// </summary>
        protected void btnConfirm_Click(object sender, System.EventArgs e)
        {
            sRepairRequestId = lblRepairRequestId.Text.ToString();
            string vScore = "100";
            int i = 0;
            if (rblScore.Items[0].Selected)
            {
                vScore = "非常不满意";
            }
            else if (rblScore.Items[1].Selected)
            {
                vScore = "不满意";
            }
            else if (rblScore.Items[2].Selected)
            {
                vScore = "一般";
            }
            else if (rblScore.Items[3].Selected)
            {
                vScore = "满意";
            }
            else if (rblScore.Items[4].Selected)
            {
                vScore = "非常满意";
            }
            i = repair.RepairRequest_Update(sRepairRequestId, vScore);
            if (i == 1 && Session["repair_detail_h5_RetURL"] == null) Response.Write("<script>window.opener=null;window.close();</script>");
            else if (i == 1)
            {
                string RetURL = Session["repair_detail_h5_RetURL"].ToString();
                Response.Redirect(RetURL);
            }
        }

        /// <summary>
        /// Swaps the reply area for the rating area; the request itself is updated only when
        /// btnConfirm is pressed.
        /// </summary>
        protected void btnClose_Click(object sender, System.EventArgs e)
        {
            tabSend.Visible = false;
            tabConfirm.Visible = true;
            btnClose.Visible = false;
        }

        protected void btnPic_Click(object sender, System.EventArgs e)
        {
            Save_Para();
            Response.Redirect("repair_pic_h5.aspx");
        }
        /// <summary>
        /// Keeps the id in session for the next page and creates today's yyyy-MM-dd folder and its
        /// small counterpart under the media root if they are missing.
        /// </summary>
        public void Save_Para()
        {
            sRepairRequestId = lblRepairRequestId.Text.ToString();
            Session["RepairRequestId"] = sRepairRequestId;
            string sFolderDate = DateTime.Now.ToString("yyyy-MM-dd");
            string sPath = "";

            sPath = sRepairPicPath + "/" + sFolderDate; //当天目录
            if (!Directory.Exists(sPath))
            {
                Directory.CreateDirectory(sPath);
            }

            sPath = sRepairPicPath + "/small/" + sFolderDate; //当天目录
            if (!Directory.Exists(sPath))
            {
                Directory.CreateDirectory(sPath);
            }

        }

        protected void btnRecorder_Click(object sender, System.EventArgs e)
        {
            Save_Para();
            Response.Redirect("repair_audio_h5.aspx");
        }

        /// <summary>
        /// Unlike the media buttons, this prepares no folders. The id was already placed in or read
        /// from session by Page_Load.
        /// </summary>
        protected void btnInvite_Click(object sender, System.EventArgs e)
        {
            Response.Redirect("repair_user_add_h5.aspx");
        }

        protected void btnVedio_Click(object sender, System.EventArgs e)
        {
            Save_Para();
            Response.Redirect("repair_video_h5.aspx");
        }
    }
}
