<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.vote_word_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>文件阅读</title></head>
<body>
<form id="Form2" runat="server">
<p><asp:Label ID="lblFileName" runat="server" /></p>
<p><asp:Label ID="lblBuilding" runat="server" /> <asp:Label ID="lblOwner" runat="server" />
  <asp:Label ID="lblOwnerId" runat="server" Visible="false" /><asp:Label ID="lblDocListId" runat="server" Visible="false" /><asp:Label ID="lblFilePath" runat="server" Visible="false" /></p>
<asp:Literal ID="ltlFrame" runat="server" />
<p><asp:Button ID="btnOK" runat="server" Text="表决" OnClick="btnOK_Click" />
  <asp:Button ID="btnDownload" runat="server" Text="下载" OnClick="btnDownload_Click" />
  <asp:Button ID="btnPicDisp" runat="server" Text="照片显示" OnClick="btnPicDisp_Click" />
  <asp:Button ID="btnReturnMain" runat="server" Text="首页" OnClick="btnReturnMain_Click" />
  <asp:Button ID="btnReturn2" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
</form>
</body>
</html>
