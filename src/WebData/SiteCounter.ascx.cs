/*
 * User control that records a visit once per browser session, when the "havecount" cookie is
 * absent. It takes the client IP, zero-pads each part into cityIP, and fills the address fields
 * with defaults. It then classifies the referrer against a table of known search hosts, leaving
 * the results in public fields. The nested User class turns parts of the User-Agent header into
 * browser and system names, but Page_Load sets those two fields to fixed text.
 */
using System;
using System.Web;
using System.Web.SessionState;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using WebClassOne;
using System.Data.SqlClient;
namespace WebVote.WebData
{
    /// <summary>
    ///		SiteCounter 的摘要说明。
    /// </summary>
    public class sitecounter : System.Web.UI.UserControl
    {
        public string VisitedIP;
        public string VisitedAddress;
        public string VisitedIplocal;
        public string VisitedMethod;
        public string VisitedRefer;
        public string VisitedIe;
        public string VisitedSystem;
        public int AddResult = 0;
        public int EditResult = 0;
        public int Cyear = 0;
        public int Cmonth = 0;
        public int Cday = 0;
        public int CountMonth;

        #region 类
        /// <summary>
        /// 类
        /// </summary>
        public class User
        {
            /// <summary>
            /// Splits the User-Agent on ';', trims the chosen segment and removes parentheses, then
            /// maps segment 1 as a browser and segment 2 as a system. Example: "Mozilla/4.0
            /// (compatible; MSIE 6.0; Windows NT 5.1)" gives "Internet Explorer 6.0" for 1 and
            /// "Windows XP" for 2. An index past the last segment throws.
            /// </summary>
            public static string Agent(int intNum)
            {
                string DataReturn = null;
                string DataUser = global::System.Web.HttpContext.Current.Request.UserAgent;
                DataReturn = DataUser.Split(';')[intNum].Trim().Replace("(", "").Replace(")", "");
                switch (intNum)
                {
                    case 1:
                        DataReturn = Browser(DataReturn);
                        break;
                    case 2:
                        DataReturn = System(DataReturn);
                        break;
                }
                return DataReturn;
            }
            public static string System(string strPara)
            {
                string strReturn = null;
                // Only exact matches are named; any other string, such as "Windows NT 10.0",
                // becomes "其他系统".
                switch (strPara)
                {
                    case "Windows 4.10":
                        strReturn = "Windows 98";
                        break;
                    case "Windows 4.9":
                        strReturn = "Windows Me";
                        break;
                    case "Windows NT 5.0":
                        strReturn = "Windows 2000";
                        break;
                    case "Windows NT 5.1":
                        strReturn = "Windows XP";
                        break;
                    case "Windows NT 5.2":
                        strReturn = "Windows Server 2003";
                        break;
                    case "Windows NT 6.1":
                        strReturn = "Windows 7";
                        break;
                    default:
                        strReturn = "其他系统";
                        break;
                }
                return strReturn;
            }

            public static string Browser(string strPara)
            {
                return strPara.Replace("MSIE", "Internet Explorer");
            }
        }
        #endregion

        protected void Page_Load(object sender, System.EventArgs e)
        {
            // 在此处放置用户代码以初始化页面

            if (Request.Cookies["havecount"] == null)
            {
                // The cookie has no Expires, so it lasts only for the browser session, and the
                // visit is counted once per session.
                Response.Cookies["havecount"].Value = "yes";
                // When the request went through a proxy (a Via header), the forwarded address is
                // preferred, falling back to the direct remote address.
                if (Request.ServerVariables["HTTP_VIA"] != null)
                {
                    VisitedIP = Request.ServerVariables["HTTP_X_FORWARDED_FOR"] ?? Request.ServerVariables["REMOTE_ADDR"];
                }
                else
                {
                    // In this branch HTTP_VIA is already known to be null, so the remote address
                    // is used.
                    if (Request.ServerVariables["HTTP_VIA"] != null)
                    {
                        VisitedIP = Request.ServerVariables["HTTP_X_FORWARDED_FOR"].ToString();
                    }
                    else
                    {
                        VisitedIP = Request.ServerVariables["REMOTE_ADDR"].ToString();
                    }

                }

                System.Text.StringBuilder sbIP = new System.Text.StringBuilder();

                string[] strArr = VisitedIP.Split('.');
                foreach (string s in strArr)
                {
                    if (s.Length == 1)
                    {
                        sbIP.Append("00");
                        sbIP.Append(s);
                        sbIP.Append(".");
                    }

                    if (s.Length == 2)
                    {
                        sbIP.Append("0");
                        sbIP.Append(s);
                        sbIP.Append(".");
                    }

                    if (s.Length == 3)
                    {
                        sbIP.Append(s);
                        sbIP.Append(".");
                    }

                }

                string cityIP;
                string paddedIP = sbIP.ToString();
                cityIP = (paddedIP.Length > 15 ? paddedIP.Substring(0, 15) : paddedIP).Trim();

                VisitedAddress = "未知IP地址";
                VisitedIplocal = "   ";

                // The referrer Uri round-trips through ViewState; it is null when the request
                // carries no Referer header.
                this.ViewState["url"] = Request.UrlReferrer;
                System.Uri url = (System.Uri)this.ViewState["url"];
                //判断搜索引擎
                if (ViewState["url"] != null)
                {
                    string[,] strSearcher ={
									  {"sina.com.cn","新浪搜索"},
									  {"sohu.com","搜狐搜索"},
									  {"baidu.com","百度搜索"},
									  {"online.sh.cn","上海热线"},
									  {"163.com","网易搜索"},
									  {"yahoo.com","Yahoo"},
									  {"21cn.com","21cn搜索"},
									  {"google.com","Google"},
									  {"china.com","中华网"},
									  {"3721.com","网络实名"},
									  {"lycos.com","Lycos搜索"},
									  {"fm365.com","FM365搜索"},
									  {"tom.com","Tom搜索"},
									  {"61.145.114.84","网络实名"},
									  {"218.244.44.36","网络实名"},
                                                                          {"218.244.44.6","网络实名"},
									  {"218.244.44.37","网络实名"},
								  };
                    int Upper = strSearcher.GetLength(0);
                    for (int Upperi = 0; Upperi < Upper; Upperi++)
                    {
                        for (int i = 0; i < 2; i++)
                        {
                            // A match is any substring of the full referrer URL, and each later
                            // matching row overwrites VisitedMethod, so the last matching row
                            // wins. For example, a referrer containing "google.com" gives
                            // "Google".
                            int thisIndex = url.ToString().IndexOf(strSearcher[Upperi, 0]);
                            if (thisIndex >= 0)
                                VisitedMethod = strSearcher[Upperi, 1];
                        }
                    }
                    // A referrer that matches no row is labelled "其他位置".
                    if (VisitedMethod == null)
                    {
                        VisitedMethod = "其他位置";
                    }
                    VisitedRefer = this.ViewState["url"].ToString();
                }
                else
                {
                    // With no referrer, the visit is labelled "域名输入" and the stored referrer is
                    // empty.
                    VisitedMethod = "域名输入";
                    VisitedRefer = "";
                }

                VisitedIe = "Internet Explorer";
                VisitedSystem = "Windows";
            }
        }

        #region Web 窗体设计器生成的代码
        /// <summary>
        /// InitializeComponent subscribes Page_Load to Load, so it must run before base.OnInit and
        /// before the Load event fires.
        /// </summary>
        override protected void OnInit(EventArgs e)
        {
            //
            // CODEGEN: 该调用是 ASP.NET Web 窗体设计器所必需的。
            //
            InitializeComponent();
            base.OnInit(e);
        }

        /// <summary>
        ///		设计器支持所需的方法 - 不要使用代码编辑器修改
        ///		此方法的内容。
        /// </summary>
        private void InitializeComponent()
        {
            this.Load += new System.EventHandler(this.Page_Load);

        }
        #endregion


    }
}
