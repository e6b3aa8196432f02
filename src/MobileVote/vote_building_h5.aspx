<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.vote_building_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>小区介绍</title></head>
<body>
<form id="form1" runat="server">
<h3><asp:Label ID="lblTitle" runat="server" Text="小区介绍" /></h3>
<p><asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
</form>
</body>
</html>
