<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.doc_pic_list_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>照片</title></head>
<body>
<form id="form1" runat="server">
<p><asp:Label ID="lblFileName" runat="server" /><asp:Label ID="lblDocId" runat="server" Visible="false" />
  <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
<asp:Literal ID="ltlPic" runat="server" />
</form>
</body>
</html>
