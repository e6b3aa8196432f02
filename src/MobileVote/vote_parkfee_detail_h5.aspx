<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.vote_parkfee_detail_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>停车明细</title></head>
<body>
<form id="form1" runat="server">
<h3><asp:Label ID="lblTitle" runat="server" Text="停车明细" /></h3>
<table id="tabDsp" runat="server">
<tr><td><asp:Label ID="lblCarNumber" runat="server" Text="车牌" /></td><td><asp:Label ID="txtCarNumber" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblParkNo" runat="server" Text="车位" /></td><td><asp:Label ID="txtParkNo" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblUnitNo" runat="server" Text="栋室号" /></td><td><asp:Label ID="txtUnitNo" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblDriverName" runat="server" Text="车主" /></td><td><asp:Label ID="txtDriverName" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblRelation" runat="server" Text="关系" /></td><td><asp:Label ID="txtRelation" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblDriverMobile" runat="server" Text="手机" /></td><td><asp:HyperLink ID="hlkDriverMobile" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblDriverPhone" runat="server" Text="电话" /></td><td><asp:Label ID="txtDriverPhone" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblRemark" runat="server" Text="备注" /></td><td><asp:Label ID="txtRemark" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblParkFee" runat="server" Text="停车费" /></td><td><asp:Label ID="txtParkFee" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblEndDate" runat="server" Text="缴至" /></td><td><asp:Label ID="txtEndDate" runat="server" /></td></tr>
</table>
<p>缴费记录：</p>
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn HeaderText="缴费日期" DataField="dPayDate" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn HeaderText="金额" DataField="mAmount" DataFormatString="{0:F2}" />
<asp:BoundColumn HeaderText="起" DataField="dStartDate" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn HeaderText="止" DataField="dEndDate" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn HeaderText="备注" DataField="tRemark" />
</Columns>
</asp:DataGrid>
<p><asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
</form>
</body>
</html>
