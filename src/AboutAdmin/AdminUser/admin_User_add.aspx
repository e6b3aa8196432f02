<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.AboutAdmin.AdminUser.admin_User_add" %>
<html>
<head><meta charset="utf-8" /><title>添加操作员</title></head>
<body>
<form id="Form1" runat="server">
<table id="TABLE1" runat="server">
  <tr><td><asp:Label ID="Label1" runat="server" Text="登录名：" /></td><td><asp:TextBox ID="tUserName" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="tUserName" ErrorMessage="请输入登录名" /></td></tr>
  <tr><td><asp:Label ID="Label2" runat="server" Text="密码：" /></td><td><asp:TextBox ID="tPassword" runat="server" TextMode="Password" />
    <asp:TextBox ID="tPasswordTip" runat="server" Visible="false" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="tPassword" ErrorMessage="请输入密码" /></td></tr>
  <tr><td><asp:Label ID="Label5" runat="server" Text="备注：" /></td><td><asp:TextBox ID="tNote" runat="server" /></td></tr>
  <tr><td><asp:Label ID="Label3" runat="server" Text="邮箱：" /></td><td><asp:TextBox ID="tUserEmail" runat="server" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator3" runat="server" ControlToValidate="tUserEmail" ErrorMessage="请输入邮箱" />
    <asp:RegularExpressionValidator ID="RegularExpressionValidator1" runat="server" ControlToValidate="tUserEmail" ValidationExpression="\S+@\S+\.\S+" ErrorMessage="邮箱格式不对" /></td></tr>
  <tr><td><asp:Label ID="Label8" runat="server" Text="手机：" /></td><td><asp:TextBox ID="tMobile" runat="server" />
    <asp:RequiredFieldValidator ID="Requiredfieldvalidator4" runat="server" ControlToValidate="tMobile" ErrorMessage="请输入手机" /></td></tr>
  <tr><td><asp:Label ID="Label7" runat="server" Text="权限：" /></td><td><asp:DropDownList ID="nUserPower" runat="server">
    <asp:ListItem Value="0">普通操作员</asp:ListItem>
    <asp:ListItem Value="1">高级操作员</asp:ListItem>
    <asp:ListItem Value="2">系统操作员</asp:ListItem>
  </asp:DropDownList></td></tr>
  <tr><td><asp:Label ID="Label9" runat="server" Text="是否有效：" /></td><td><asp:RadioButtonList ID="rblIsValid" runat="server" RepeatDirection="Horizontal">
    <asp:ListItem Value="-1" Selected="True">有效</asp:ListItem>
    <asp:ListItem Value="0">无效</asp:ListItem>
  </asp:RadioButtonList></td></tr>
  <tr><td colspan="2"><asp:Button ID="Button1" runat="server" Text="添加" OnClick="Button1_Click" />
    <asp:Label ID="lblDistrictList" runat="server" Visible="false" /><asp:Label ID="lblTradeList" runat="server" Visible="false" />
    <asp:Label ID="eid" runat="server" Visible="false" /><asp:Label ID="eword" runat="server" Visible="false" /></td></tr>
</table>
<table id="TABLE2" runat="server" visible="false">
  <tr><td><asp:Label ID="Label6" runat="server" />
    <asp:HyperLink ID="HyperLink2" runat="server" NavigateUrl="admin_User_add.aspx">继续添加</asp:HyperLink>
    <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="admin_User.aspx">返回操作员列表</asp:HyperLink></td></tr>
</table>
</form>
</body>
</html>
