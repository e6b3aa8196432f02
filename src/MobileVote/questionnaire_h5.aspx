<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.questionnaire_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>问卷调查</title></head>
<body>
<form id="form1" runat="server">
<table id="tabDsp" runat="server"><tr><td><asp:Label ID="lblTitle" runat="server" Text="问卷调查" />
  <asp:Label ID="lblBuilding" runat="server" /><asp:Label ID="lblBuildingCode" runat="server" Visible="false" />
  <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></td></tr></table>
<table id="tabQuery" runat="server"><tr>
  <td><asp:Label ID="lblFileName" runat="server" Text="问卷名" /><asp:TextBox ID="txtFileName" runat="server" /></td>
  <td><asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" /></td></tr></table>
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
  <Columns>
    <asp:HyperLinkColumn DataTextField="tFileName" DataNavigateUrlField="tUrl" HeaderText="问卷" />
    <asp:BoundColumn DataField="dIssueDate" HeaderText="发布日期" DataFormatString="{0:yyyy-MM-dd}" />
  </Columns>
</asp:DataGrid>
<asp:Literal ID="ltlFile" runat="server" />
</form>
</body>
</html>
