// Stand-in for the WeChat pay SDK (namespace WxPayAPI) and for WeChat's sign-in and pay service, which can't be had here:
// only the members that PayApi/WxPayApi/wxpayapi.aspx calls. Sign-in hands back the request's `code` as the openid;
// an order is made from the fee and the openid and is never paid: nothing here marks an order paid.
using System;
using System.Web.UI;

namespace WxPayAPI
{
    public class JsApiPay
    {
        Page page;
        WxPayData order;
        public int total_fee;
        public string openid;

        public JsApiPay(Page page)
        {
            this.page = page;
        }

        // WeChat's sign-in comes back to the page with ?code=...; here that code is the openid. Without one it stays empty.
        public void GetOpenidAndAccessToken()
        {
            openid = page.Request.QueryString["code"];
        }

        // The unified order for the fee (in fen) and the openid; it stays unpaid.
        public WxPayData GetUnifiedOrderResult()
        {
            if (total_fee <= 0 || string.IsNullOrEmpty(openid))
                throw new ArgumentException("an order needs a fee and an openid");
            order = new WxPayData();
            order.SetValue("out_trade_no", DateTime.Now.ToString("yyyyMMddHHmmssfff"));
            order.SetValue("total_fee", total_fee);
            order.SetValue("openid", openid);
            order.SetValue("prepay_id", "wx" + Guid.NewGuid().ToString("N"));
            order.SetValue("trade_state", "NOTPAY");
            return order;
        }

        // The order as the page's script hands it to WeChat's payment (getBrandWCPayRequest), in JSON.
        public string GetJsApiParameters()
        {
            WxPayData p = new WxPayData();
            p.SetValue("timeStamp", ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString());
            p.SetValue("nonceStr", Guid.NewGuid().ToString("N"));
            p.SetValue("package", "prepay_id=" + order.GetValue("prepay_id"));
            p.SetValue("total_fee", order.GetValue("total_fee"));
            return p.ToJson();
        }
    }
}
