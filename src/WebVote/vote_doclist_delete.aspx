<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.WebVote.vote_doclist_delete" %>
<html>
<head><meta charset="utf-8" /><title>文件--隐藏</title></head>
<body>
<form id="Form1" runat="server">
<table id="TABLE2" runat="server"><tr><td><asp:Label ID="Label6" runat="server" Text="文件已隐藏。" />
<asp:HyperLink ID="HyperLink2" runat="server" NavigateUrl="vote_doclist.aspx">返回文件列表</asp:HyperLink>
<asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="index.aspx">首页</asp:HyperLink></td></tr></table>
</form>
</body>
</html>
