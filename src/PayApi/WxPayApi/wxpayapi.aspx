<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.PayApi.WxPayApi.wxpayapi" %>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>微信支付</title>
<script src="../../lib/node_modules/jquery/dist/jquery.min.js"></script>
<script>
function callpay() {
  if (typeof WeixinJSBridge == "undefined") { alert("请在微信中打开"); return false; }
  WeixinJSBridge.invoke("getBrandWCPayRequest", <%= wxJsApiParam ?? "{}" %>, function (res) {
    if (res.err_msg == "get_brand_wcpay_request:ok") $("#btn").click();
  });
  return false;
}
</script></head>
<body>
<form id="Form1" runat="server">
<p>应缴金额：<%= amount %> 元</p>
<asp:Button ID="submit" runat="server" Text="立即支付" OnClientClick="return callpay();" />
<asp:Button ID="btn" runat="server" Text="支付完成" OnClick="btn_Click" style="display:none" />
</form>
</body>
</html>
