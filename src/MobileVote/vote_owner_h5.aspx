<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.vote_owner_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>业主查询</title></head>
<body>
<form id="form1" runat="server">
<table id="tabDsp" runat="server"><tr><td><asp:Label ID="lblTitle" runat="server" Text="业主查询" />
  <asp:Label ID="lblBuilding" runat="server" /><asp:Label ID="lblBuildingCode" runat="server" Visible="false" />
  <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></td></tr></table>
<table id="tabQuery" runat="server">
  <tr><td><asp:RadioButtonList ID="rblProperty" runat="server" RepeatDirection="Horizontal" AutoPostBack="true" OnSelectedIndexChanged="rblProperty_SelectedIndexChanged">
    <asp:ListItem Value="业主" Selected="True">业主</asp:ListItem><asp:ListItem Value="物业">物业</asp:ListItem></asp:RadioButtonList></td></tr>
  <tr><td><asp:Label ID="lblUnitNo" runat="server" Text="栋室号" /><asp:TextBox ID="txtUnitNo" runat="server" /></td></tr>
  <tr><td><asp:Label ID="lblName" runat="server" Text="姓名" /><asp:TextBox ID="txtName" runat="server" />
    <asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" /></td></tr></table>
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
  <Columns>
    <asp:BoundColumn DataField="tUnitNo" HeaderText="栋室号" />
    <asp:BoundColumn DataField="tName" HeaderText="姓名" />
    <asp:HyperLinkColumn DataTextField="tMobile" DataNavigateUrlField="tMobile" DataNavigateUrlFormatString="tel:{0}" HeaderText="电话" />
    <asp:BoundColumn DataField="tRelation" HeaderText="工种" />
  </Columns>
</asp:DataGrid>
<asp:Literal ID="ltlFile" runat="server" />
</form>
</body>
</html>
