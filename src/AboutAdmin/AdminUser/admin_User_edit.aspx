<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.AboutAdmin.AdminUser.admin_User_edit" %>
<html>
<head><meta charset="utf-8" /><title>编辑操作员</title></head>
<body>
<form id="Form1" runat="server">
<table id="TABLE1" runat="server">
  <tr><td><asp:Label ID="Label1" runat="server" Text="登录名：" /></td><td><asp:Label ID="tUserName" runat="server" /></td></tr>
  <tr><td><asp:Label ID="Label2" runat="server" Text="新密码：" /></td><td><asp:TextBox ID="tPassword" runat="server" TextMode="Password" />
    <asp:Label ID="Label7" runat="server" Text="（不改密码请留空）" /></td></tr>
  <tr><td><asp:Label ID="Label11" runat="server" Text="密码提示：" /></td><td><asp:TextBox ID="tPasswordTip" runat="server" /></td></tr>
  <tr><td><asp:Label ID="Label4" runat="server" Text="备注：" /></td><td><asp:TextBox ID="txtNote" runat="server" /></td></tr>
  <tr><td><asp:Label ID="Label3" runat="server" Text="邮箱：" /></td><td><asp:TextBox ID="tUserEmail" runat="server" /></td></tr>
  <tr><td><asp:Label ID="Label9" runat="server" Text="手机：" /></td><td><asp:TextBox ID="tMobile" runat="server" />
    <asp:RequiredFieldValidator ID="Requiredfieldvalidator1" runat="server" ControlToValidate="tMobile" ErrorMessage="请输入手机" /></td></tr>
  <tr><td><asp:Label ID="Label8" runat="server" Text="权限：" /></td><td><asp:DropDownList ID="nUserPower" runat="server">
    <asp:ListItem Value="0">普通操作员</asp:ListItem>
    <asp:ListItem Value="1">高级操作员</asp:ListItem>
    <asp:ListItem Value="2">系统操作员</asp:ListItem>
  </asp:DropDownList></td></tr>
  <tr><td><asp:Label ID="Label10" runat="server" Text="是否有效：" /></td><td><asp:RadioButtonList ID="rblIsValid" runat="server" RepeatDirection="Horizontal">
    <asp:ListItem Value="-1">有效</asp:ListItem>
    <asp:ListItem Value="0">无效</asp:ListItem>
  </asp:RadioButtonList></td></tr>
  <tr><td><asp:Label ID="lblBuilding" runat="server" Text="楼盘：" /></td><td><asp:DropDownList ID="ddlBuilding" runat="server" AppendDataBoundItems="true">
    <asp:ListItem Value=""></asp:ListItem>
  </asp:DropDownList></td></tr>
  <tr><td><asp:Label ID="lblWebModelRight" runat="server" Text="网站模块：" /></td><td><asp:CheckBoxList ID="WebModelList" runat="server" RepeatDirection="Horizontal" /></td></tr>
  <tr><td colspan="2"><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
    <asp:Button ID="btnRight" runat="server" Text="楼盘权限" OnClick="btnRight_Click" />
    <asp:Button ID="btnRegion" runat="server" Text="街道权限" OnClick="btnRegion_Click" />
    <asp:Label ID="lblDistrictList" runat="server" Visible="false" /><asp:Label ID="lblTradeList" runat="server" Visible="false" />
    <asp:Label ID="eid" runat="server" Visible="false" /><asp:Label ID="eword" runat="server" Visible="false" /></td></tr>
</table>
<table id="TABLE2" runat="server" visible="false">
  <tr><td><asp:Label ID="Label6" runat="server" />
    <asp:HyperLink ID="HyperLink2" runat="server" NavigateUrl="admin_User.aspx">返回操作员列表</asp:HyperLink>
    <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="../main.aspx">返回首页</asp:HyperLink></td></tr>
</table>
</form>
</body>
</html>
