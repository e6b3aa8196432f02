<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.AboutAdmin.login" %>
<%@ Register TagPrefix="uc" TagName="login" Src="~/AboutAdminData/login.ascx" %>
<html>
<head><meta charset="utf-8" /><title>后台管理登录</title></head>
<body>
<h3>后台管理登录</h3>
<form id="Form1" runat="server">
<uc:login ID="Login1" runat="server" />
</form>
</body>
</html>
