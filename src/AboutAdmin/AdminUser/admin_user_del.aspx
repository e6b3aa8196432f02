<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.AboutAdmin.AdminUser.admin_User_del" %>
<html>
<head><meta charset="utf-8" /><title>删除操作员</title></head>
<body>
<form id="Form1" runat="server">
<table id="TABLE2" runat="server">
  <tr><td><asp:Label ID="Label6" runat="server" />
    <asp:HyperLink ID="HyperLink2" runat="server" NavigateUrl="admin_User.aspx">返回操作员列表</asp:HyperLink>
    <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="../main.aspx">返回首页</asp:HyperLink></td></tr>
</table>
</form>
</body>
</html>
