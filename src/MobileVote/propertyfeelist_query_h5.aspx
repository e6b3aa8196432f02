<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.propertyfeelist_query_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>物业费查询</title></head>
<body>
<form id="form1" runat="server">
<h3><asp:Label ID="lblTitle" runat="server" Text="物业费查询" /> <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></h3>
<table id="tabQuery" runat="server"><tr>
<td><asp:Label ID="lblUnitNoQ" runat="server" Text="栋室号：" /><asp:TextBox ID="txtUnitNoQ" runat="server" /> <asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" /></td>
</tr></table>
<asp:RadioButtonList ID="rblPeriod" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rblPeriod_SelectedIndexChanged">
<asp:ListItem Selected="True">近一年</asp:ListItem><asp:ListItem>近两年</asp:ListItem><asp:ListItem>近三年</asp:ListItem></asp:RadioButtonList>
<table id="tabDsp" runat="server">
<tr><td>栋室号</td><td><asp:Label ID="lblUnitNo" runat="server" /></td></tr>
<tr><td>面积</td><td><asp:Label ID="lblArea" runat="server" /></td></tr>
<tr><td>单价</td><td><asp:Label ID="lblPrice" runat="server" /></td></tr>
<tr><td>物业费</td><td><asp:Label ID="lblPropertyFee" runat="server" /></td></tr>
</table>
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:HyperLinkColumn HeaderText="缴费日期" DataTextField="dPayDate" DataTextFormatString="{0:yyyy-MM-dd}" DataNavigateUrlField="iId" DataNavigateUrlFormatString="propertyfeelist_detail_h5.aspx?propertyfeelistid={0}" />
<asp:BoundColumn HeaderText="金额" DataField="mAmount" DataFormatString="{0:F2}" />
<asp:BoundColumn HeaderText="起" DataField="dStartDate" DataFormatString="{0:yyyy年MM月}" />
<asp:BoundColumn HeaderText="止" DataField="dEndDate" DataFormatString="{0:yyyy年MM月}" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
