<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.vote_parkfee_query_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>停车查询</title></head>
<body>
<form id="form1" runat="server">
<h3><asp:Label ID="lblTitle" runat="server" Text="停车查询" /> <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></h3>
<table id="tabDsp" runat="server">
<tr><td><asp:Label ID="lblCarNumber" runat="server" Text="车牌" /></td><td><asp:TextBox ID="txtCarNumber" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblUnitNo" runat="server" Text="栋室号" /></td><td><asp:TextBox ID="txtUnitNo" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblParkNo" runat="server" Text="车位" /></td><td><asp:TextBox ID="txtParkNo" runat="server" /></td></tr>
</table>
<p><asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" />
<a href="vote_parkfee_list_h5.aspx?month1=<%= DateTime.Now.ToString("yyyy") %>01&amp;month2=<%= DateTime.Now.ToString("yyyyMM") %>">本年停车缴费</a></p>
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:HyperLinkColumn HeaderText="车牌" DataTextField="tCarNumber" DataNavigateUrlField="tCarNumber" DataNavigateUrlFormatString="vote_parkfee_detail_h5.aspx?carnumber={0}" />
<asp:BoundColumn HeaderText="车位" DataField="tParkNo" />
<asp:BoundColumn HeaderText="栋室号" DataField="tUnitNo" />
<asp:BoundColumn HeaderText="车主" DataField="tDriverName" />
<asp:BoundColumn HeaderText="停车费" DataField="mParkFee" DataFormatString="{0:F2}" />
<asp:BoundColumn HeaderText="缴至" DataField="dEndDate" DataFormatString="{0:yyyy-MM-dd}" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
