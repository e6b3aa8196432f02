<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebVote.WebData.indexhead" %>
<table id="TABLE1" runat="server"><tr>
  <td>用户名：<asp:TextBox ID="username" runat="server" OnTextChanged="username_TextChanged" /></td>
  <td>密码：<asp:TextBox ID="password" runat="server" TextMode="Password" /></td>
  <td><asp:DropDownList ID="CookieDate" runat="server"><asp:ListItem Value="0">不保存</asp:ListItem></asp:DropDownList></td>
  <td><asp:Button ID="LoginHavier" runat="server" Text="登录" OnClick="Button1_Click" />
    <asp:HyperLink ID="HyperLink9" runat="server" NavigateUrl="~/WebVote/login.aspx">登录页</asp:HyperLink></td>
</tr></table>
<table id="TABLE2" runat="server"><tr>
  <td>欢迎：<asp:Label ID="lusername" runat="server" /> <asp:Label ID="lblBankName" runat="server" /></td>
  <td><asp:HyperLink ID="HyperLink3" runat="server" NavigateUrl="~/WebVote/index.aspx">首页</asp:HyperLink>
    <asp:HyperLink ID="Hyperlink5" runat="server" NavigateUrl="~/WebVote/vote_doclist.aspx">文件管理</asp:HyperLink>
    <asp:HyperLink ID="Hyperlink1" runat="server" NavigateUrl="~/WebVote/logout.aspx">退出</asp:HyperLink></td>
</tr></table>
