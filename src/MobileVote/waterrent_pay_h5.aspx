<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.waterrent_pay_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>缴水费</title></head>
<body>
<form id="form1" runat="server">
<h3><asp:Label ID="lblTitle" runat="server" Text="缴水费" /> <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></h3>
<p><asp:Label ID="lblBuilding" runat="server" />（<asp:Label ID="lblBuildingCode" runat="server" />）</p>
<table id="tabDsp" runat="server"><tr>
<td><asp:Label ID="lblUnitNo" runat="server" Text="栋室号：" /><asp:Label ID="txtUnitNo" runat="server" /> <asp:Label ID="lblName" runat="server" Text="姓名：" /><asp:Label ID="txtName" runat="server" /><asp:Label ID="lblOwnerId" runat="server" Visible="false" /></td>
</tr></table>
<p>待缴：</p>
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox ID="SelectCheckBox" runat="server" AutoPostBack="true" OnCheckedChanged="SelectCheckBox_CheckedChanged" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn HeaderText="月份" DataField="tMonth" />
<asp:BoundColumn HeaderText="用水量" DataField="nWaterQty" />
<asp:BoundColumn HeaderText="水费" DataField="mWaterFee" DataFormatString="{0:F2}" />
</Columns>
</asp:DataGrid>
<p><asp:Label ID="lblWaterRent" runat="server" /> <asp:Button ID="btnPay" runat="server" Text="缴费" OnClick="btnPay_Click" /></p>
<p>已缴：</p>
<asp:DataGrid ID="DataGrid2" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn HeaderText="月份" DataField="tMonth" />
<asp:BoundColumn HeaderText="用水量" DataField="nWaterQty" />
<asp:BoundColumn HeaderText="水费" DataField="mWaterFee" DataFormatString="{0:F2}" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
