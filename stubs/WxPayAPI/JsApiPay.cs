//微信支付SDK(命名空间WxPayAPI)及微信登录、支付服务的替代品(此处无法获得)
//只含PayApi/WxPayApi/wxpayapi.aspx调用的成员。登录把请求中的code当作openid返回;
//按金额和openid生成订单,但永不支付:这里没有任何地方会把订单标为已付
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

        //微信登录后带?code=...回到页面,此处即以code为openid;没有则为空
        public void GetOpenidAndAccessToken()
        {
            openid = page.Request.QueryString["code"];
        }

        //按金额(单位:分)和openid统一下单,订单一直未支付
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

        //页面脚本交给微信支付(getBrandWCPayRequest)的订单参数,JSON格式
        public string GetJsApiParameters()
        {
            // The SDK's parameters carry appId, signType and a paySign. These carry none of them
            // and add total_fee.
            WxPayData p = new WxPayData();
            p.SetValue("timeStamp", ((long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds).ToString());
            p.SetValue("nonceStr", Guid.NewGuid().ToString("N"));
            p.SetValue("package", "prepay_id=" + order.GetValue("prepay_id"));
            p.SetValue("total_fee", order.GetValue("total_fee"));
            return p.ToJson();
        }
    }
}
