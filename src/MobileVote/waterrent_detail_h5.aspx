<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.waterrent_detail_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>水费明细</title></head>
<body>
<form id="form1" runat="server">
<h3><asp:Label ID="lblTitle" runat="server" Text="水费明细" /></h3>
<table id="tabDsp" runat="server">
<tr><td><asp:Label ID="lblUnitNo" runat="server" Text="栋室号" /></td><td><asp:Label ID="txtUnitNo" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblOwnerList" runat="server" Text="业主" /></td><td><asp:Label ID="txtOwnerList" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblMonth" runat="server" Text="月份" /></td><td><asp:Label ID="txtMonth" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblWaterNumber" runat="server" Text="本月读数" /></td><td><asp:Label ID="txtWaterNumber" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblWaterNumberLast" runat="server" Text="上月读数" /></td><td><asp:Label ID="txtWaterNumberLast" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblWaterQty" runat="server" Text="用水量" /></td><td><asp:Label ID="txtWaterQty" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblWaterPrice" runat="server" Text="单价" /></td><td><asp:Label ID="txtWaterPrice" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblWaterFee" runat="server" Text="水费" /></td><td><asp:Label ID="txtWaterFee" runat="server" /></td></tr>
</table>
<p><asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
</form>
</body>
</html>
