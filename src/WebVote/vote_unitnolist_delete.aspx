<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.WebVote.vote_unitnolist_delete" %>
<html>
<head><meta charset="utf-8" /><title>栋室号--删除</title></head>
<body>
<form id="Form1" runat="server">
<table id="TABLE2" runat="server"><tr><td><asp:Label ID="Label6" runat="server" Text="删除未完成。" />
<asp:HyperLink ID="HyperLink2" runat="server" NavigateUrl="vote_unitnolist.aspx">返回栋室号</asp:HyperLink>
<asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="index.aspx">首页</asp:HyperLink></td></tr></table>
</form>
</body>
</html>
