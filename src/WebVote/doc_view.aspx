<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.WebVote.doc_view" %>
<html>
<head><meta charset="utf-8" /><title>文件浏览</title></head>
<body>
<form id="form1" runat="server">
<asp:Literal ID="ltlDoc" runat="server" />
<asp:Literal ID="ltlPic" runat="server" />
</form>
</body>
</html>
