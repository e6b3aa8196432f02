<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebVote.AboutAdminData.login" %>
<table>
  <tr><td><asp:Label ID="Label1" runat="server" Text="用户名：" /></td><td><asp:TextBox ID="username" runat="server" OnTextChanged="username_TextChanged" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator1" runat="server" ControlToValidate="username" ErrorMessage="请输入用户名" /></td></tr>
  <tr><td><asp:Label ID="Label2" runat="server" Text="密码：" /></td><td><asp:TextBox ID="password" runat="server" TextMode="Password" />
    <asp:RequiredFieldValidator ID="RequiredFieldValidator2" runat="server" ControlToValidate="password" ErrorMessage="请输入密码" /></td></tr>
  <tr><td><asp:Label ID="Label3" runat="server" Text="验证码：" /></td><td><asp:TextBox ID="check" runat="server" Columns="4" /> <img src="imagecome.aspx" alt="验证码" /></td></tr>
  <tr><td colspan="2"><asp:Button ID="Button1" runat="server" Text="登录" OnClick="Button1_Click" />
    <asp:Label ID="Label4" runat="server" />
    <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="~/WebVote/login.aspx">业委会登录</asp:HyperLink></td></tr>
</table>
