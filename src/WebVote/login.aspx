<%@ Page Language="C#" AutoEventWireup="true" %>
<%@ Register TagPrefix="uc" TagName="UserLogin" Src="~/WebData/Login.ascx" %>
<html>
<head><meta charset="utf-8" /><title>业委会登录</title></head>
<body>
<h3>业委会登录</h3>
<uc:UserLogin ID="UserLogin1" runat="server" />
</body>
</html>
