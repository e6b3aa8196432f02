<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.doc_picfile_h5" %>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>文件阅读</title></head>
<body>
<form id="form1" runat="server">
<p><asp:TextBox ID="txtDocName" runat="server" ReadOnly="true" /><asp:Label ID="lblDocNo" runat="server" /><asp:Label ID="lblDocId" runat="server" Visible="false" /></p>
<asp:Literal ID="ltlFile" runat="server" /><asp:Literal ID="ltlDownLoad" runat="server" />
<p><asp:Button ID="btnReturnMain" runat="server" Text="首页" OnClick="btnReturnMain_Click" />
  <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" />
  <asp:Button ID="btnPicDisp" runat="server" Text="照片显示" OnClick="btnPicDisp_Click" /></p>
</form>
</body>
</html>
