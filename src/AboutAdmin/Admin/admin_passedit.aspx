<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.AboutAdmin.Admin.admin_admin_passedit" %>
<html>
<head><meta charset="utf-8" /><title>修改密码</title></head>
<body>
<form id="Form1" runat="server">
<table id="TABLE1" runat="server">
  <tr><td><asp:Label ID="Label1" runat="server" Text="旧密码：" /></td><td><asp:TextBox ID="wordo" runat="server" TextMode="Password" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="wordo" ErrorMessage="请输入旧密码" /></td></tr>
  <tr><td><asp:Label ID="Label2" runat="server" Text="新密码：" /></td><td><asp:TextBox ID="wordn" runat="server" TextMode="Password" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="wordn" ErrorMessage="请输入新密码" /></td></tr>
  <tr><td><asp:Label ID="Label3" runat="server" Text="确认新密码：" /></td><td><asp:TextBox ID="wordnr" runat="server" TextMode="Password" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="wordnr" ErrorMessage="请再次输入新密码" /></td></tr>
  <tr><td colspan="2"><asp:Button ID="Button1" runat="server" Text="修改" OnClick="Button1_Click" /></td></tr>
</table>
<table id="TABLE2" runat="server" visible="false">
  <tr><td><asp:Label ID="Label6" runat="server" /><asp:HyperLink ID="HyperLink2" runat="server" NavigateUrl="../main.aspx">返回</asp:HyperLink></td></tr>
</table>
</form>
</body>
</html>
