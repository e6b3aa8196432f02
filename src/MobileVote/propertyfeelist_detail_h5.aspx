<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.propertyfeelist_detail_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>物业费明细</title></head>
<body>
<form id="form1" runat="server">
<h3><asp:Label ID="lblTitle" runat="server" Text="物业费明细" /></h3>
<table id="tabDsp" runat="server">
<tr><td>栋室号</td><td><asp:Label ID="lblUnitNo" runat="server" /></td></tr>
<tr><td>面积</td><td><asp:Label ID="lblArea" runat="server" /></td></tr>
<tr><td>单价</td><td><asp:Label ID="lblPrice" runat="server" /></td></tr>
<tr><td>物业费</td><td><asp:Label ID="lblPropertyFee" runat="server" /></td></tr>
<tr><td>缴费日期</td><td><asp:Label ID="lblPayDate" runat="server" /></td></tr>
<tr><td>金额</td><td><asp:Label ID="lblAmount" runat="server" /></td></tr>
<tr><td>起</td><td><asp:Label ID="lblStartDate" runat="server" /></td></tr>
<tr><td>止</td><td><asp:Label ID="lblEndDate" runat="server" /></td></tr>
<tr><td>备注</td><td><asp:Label ID="lblRemark" runat="server" /></td></tr>
</table>
<p><asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
</form>
</body>
</html>
