<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.WebVote.logine" %>
<%@ Register TagPrefix="uc" TagName="logine" Src="~/WebData/logine.ascx" %>
<html>
<head><meta charset="utf-8" /><title>登录失败</title></head>
<body>
<form id="Form1" runat="server">
<asp:Label ID="Label1" runat="server" Text="登录失败" />
<uc:logine ID="logine1" runat="server" />
</form>
</body>
</html>
