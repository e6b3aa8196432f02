<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebVote.WebData.logine" %>
<p><asp:Label ID="Label1" runat="server" Text="用户名或密码错误，登录失败。" /></p>
<p><asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="~/WebVote/login.aspx">重新登录</asp:HyperLink></p>
