<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.vote_parkfee_list_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>停车缴费</title></head>
<body>
<form id="form1" runat="server">
<h3><asp:Label ID="lblTitle" runat="server" Text="停车缴费" /> <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></h3>
<table id="tabDsp" runat="server"><tr><td><asp:Label ID="lblMonth" runat="server" Text="月份：" /><asp:Label ID="txtMonth" runat="server" /></td></tr></table>
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn HeaderText="车牌" DataField="tCarNumber" />
<asp:BoundColumn HeaderText="栋室号" DataField="tUnitNo" />
<asp:BoundColumn HeaderText="车位" DataField="tParkNo" />
<asp:BoundColumn HeaderText="缴费日期" DataField="dPayDate" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn HeaderText="金额" DataField="mAmount" DataFormatString="{0:F2}" />
<asp:BoundColumn HeaderText="起" DataField="dStartDate" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn HeaderText="止" DataField="dEndDate" DataFormatString="{0:yyyy-MM-dd}" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
