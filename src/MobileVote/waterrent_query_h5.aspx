<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.waterrent_query_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>水费查询</title></head>
<body>
<form id="form1" runat="server">
<h3><asp:Label ID="lblTitle" runat="server" Text="水费查询" /> <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></h3>
<table id="tabQuery" runat="server"><tr>
<td><asp:Label ID="lblUnitNoQ" runat="server" Text="栋室号：" /><asp:TextBox ID="txtUnitNoQ" runat="server" /> <asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" /></td>
</tr></table>
<asp:RadioButtonList ID="rblPeriod" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rblPeriod_SelectedIndexChanged">
<asp:ListItem Selected="True">近一年</asp:ListItem><asp:ListItem>近两年</asp:ListItem><asp:ListItem>近三年</asp:ListItem></asp:RadioButtonList>
<table id="tabDsp" runat="server"><tr>
<td>栋室号：<asp:Label ID="lblUnitNo" runat="server" /> 业主：<asp:Label ID="lblOwnerList" runat="server" /><asp:Label ID="lblOwnerId" runat="server" Visible="false" /></td>
</tr></table>
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:HyperLinkColumn HeaderText="月份" DataTextField="tMonth" DataNavigateUrlField="iId" DataNavigateUrlFormatString="waterrent_detail_h5.aspx?waterrentid={0}" />
<asp:BoundColumn HeaderText="用水量" DataField="nWaterQty" />
<asp:BoundColumn HeaderText="水费" DataField="mWaterFee" DataFormatString="{0:F2}" />
<asp:BoundColumn HeaderText="状态" DataField="tStatus" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
