<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebVote.WebData.UserLogin" %>
<form id="form1" runat="server">
<table>
  <tr><td>用户名：</td><td><asp:TextBox ID="username" runat="server" OnTextChanged="username_TextChanged" /></td></tr>
  <tr><td>密码：</td><td><asp:TextBox ID="password" runat="server" TextMode="Password" /></td></tr>
  <tr><td>保存：</td><td><asp:RadioButtonList ID="CookieDate" runat="server" RepeatDirection="Horizontal" OnSelectedIndexChanged="CookieDate_SelectedIndexChanged">
    <asp:ListItem Value="0" Selected="True">不保存</asp:ListItem>
    <asp:ListItem Value="1">一天</asp:ListItem>
    <asp:ListItem Value="30">一月</asp:ListItem>
  </asp:RadioButtonList></td></tr>
  <tr><td colspan="2"><asp:Button ID="LoginHavier" runat="server" Text="登录" OnClick="LoginHavier_Click" />
    <asp:Label ID="lblBlock" runat="server" />
    <asp:HyperLink ID="HyperLink2" runat="server" NavigateUrl="~/AboutAdmin/login.aspx">后台管理</asp:HyperLink></td></tr>
</table>
</form>
