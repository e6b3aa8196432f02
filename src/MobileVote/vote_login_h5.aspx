<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.vote_login_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>业主登录</title></head>
<body>
<form id="form1" runat="server">
<p>手机号：<asp:TextBox ID="txtMobile" runat="server" /></p>
<p>密码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
<p><asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" /> <asp:Label ID="lblMsg" runat="server" /></p>
</form>
</body>
</html>
