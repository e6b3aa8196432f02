/*
 * Starts a WeChat JSAPI payment for an amount that the fee page left in session. Page_Load takes
 * the amount from session and uid and oid from the query string. On first load it sets the order
 * total, gets the user's openid, places a unified order and keeps the returned JS API parameters
 * in wxJsApiParam. doPay then registers a startup script that clicks the element whose id is
 * submit.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Web;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using WebClassOne;
using WxPayAPI;

namespace WebVote.PayApi.WxPayApi
{
    public class wxpayapi : System.Web.UI.Page
    {
        protected HtmlHead Head1;
        protected HtmlForm Form1;
        protected Button submit;
        protected Button btn;

        private string wxJsApiParam_i = null;
        private string uid_i = null; //物业公司id
        private string oid_i = null;  //业主id
        private string amount_i = null; //收费金额
        private string openid_i = null;

        public string wxJsApiParam { get => wxJsApiParam_i; set => wxJsApiParam_i = value; }
        public string uid { get => uid_i; set => uid_i = value; }
        public string oid { get => oid_i; set => oid_i = value; }
        public string amount { get => amount_i; set => amount_i = value; }
        public string openid { get => openid_i; set => openid_i = value; }

        protected void Page_Load(object sender, EventArgs e)
        {
            //获取收费金额:缴费页算好存在Session里,不取地址中的
            if (Session["PayFee"] != null)
            {
                amount = Session["PayFee"].ToString();
            }
            //获取物业公司uid,业主oid
            if (Request.QueryString["uid"] != null)
            {
                uid = Request.QueryString["uid"];
            }
            if (Request.QueryString["oid"] != null)
            {
                oid = Request.QueryString["oid"];
            }
            //获取openid 
            if (!IsPostBack)
            {
                //调用【网页授权获取用户信息】接口获取到用户在该公众号下的Openid
                //生成订单10分钟有效，超过10分钟需要重新生成订单。
                JsApiPay jsApiPay = new JsApiPay(this);
                if (Session["PayFee"] != null)
                {
                    // PayFee is multiplied by 100 to get the integer total_fee, so 12.50 becomes
                    // 1250; the product's string must be a whole number, because int.Parse rejects
                    // a fraction.
                    double dFee = double.Parse(Session["PayFee"].ToString()) * 100;
                    jsApiPay.total_fee = int.Parse(dFee.ToString());
                    amount = Session["PayFee"].ToString();
                }
                // openid starts null on every request because the page object is new, so at this
                // point the openid always comes from GetOpenidAndAccessToken.
                if (String.IsNullOrEmpty(openid))
                {                 
                    jsApiPay.GetOpenidAndAccessToken();                  
                    openid = jsApiPay.openid;
                }

                // Without an openid, this method places no order and registers no script.
                if (String.IsNullOrEmpty(openid))
                {                  
                    return;
                }
                else
                {
                    jsApiPay.openid = openid;
                }
                //调用【统一下单API】提交下单，获得下单结果
                try {                    
                    // Any exception from placing the order or building the parameters writes the
                    // red failure message and skips the auto-click.
                    WxPayData unifiedOrderResult = jsApiPay.GetUnifiedOrderResult();
                    wxJsApiParam = jsApiPay.GetJsApiParameters();   //获取H5调起JS API参数   
                }
                catch (Exception)
                {
                    Response.Write("<span style='color:#FF0000;font-size:20px'>下单失败，请返回重试</span>");
                    return;
                }
                doPay();
            }
        }
        /// <summary>
        /// Uses jQuery to click #submit when the page loads; it shares the type and LoadPicScript
        /// key with yesPay, and ASP.NET emits only the first script registered under one key in a
        /// request.
        /// </summary>
        public void doPay()     //打印代码
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append("<script language='javascript'>");
            builder.Append("$('#submit').click();");
            builder.Append("</script>");
            ClientScript.RegisterStartupScript(this.GetType(), "LoadPicScript", builder.ToString());
        }

        protected void btn_Click(object sender, EventArgs e)
        {
            string attach = string.Format("{0},{1},{2}", oid, uid,amount);
            //业主id,物业公司id,应收总金额

        }
        /// <summary>
        /// Shows a success alert and then navigates to a fixed success page.
        /// </summary>
        public void yesPay()     //打印代码
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.Append("<script language='javascript'>");
            builder.Append("alert('支付成功');window.location.href ='支付成功跳出支付.html';");
            builder.Append("</script>");
            ClientScript.RegisterStartupScript(this.GetType(), "LoadPicScript", builder.ToString());
        }
    }
}
