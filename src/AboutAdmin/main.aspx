<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.AboutAdmin.main" %>
<html>
<head><meta charset="utf-8" /><title>后台管理</title></head>
<body>
<form id="Form1" runat="server">
<p>欢迎使用后台管理，请从左侧菜单选择。</p>
</form>
</body>
</html>
