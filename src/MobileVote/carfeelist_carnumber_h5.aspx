<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.carfeelist_carnumber_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>我的车辆</title></head>
<body>
<form id="form1" runat="server">
<h3><asp:Label ID="lblTitle" runat="server" Text="我的车辆" /> <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></h3>
<table id="tabQuery" runat="server"><tr>
<td><asp:Label ID="lblUnitNoQ" runat="server" Text="栋室号：" /><asp:TextBox ID="txtUnitNoQ" runat="server" /> <asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" /></td>
</tr></table>
<table id="tabDsp" runat="server"><tr><td>栋室号：<asp:Label ID="lblUnitNo" runat="server" /></td></tr></table>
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
