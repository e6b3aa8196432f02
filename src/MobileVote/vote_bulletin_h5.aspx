<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.vote_bulletin_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>信息公告</title></head>
<body>
<form id="form1" runat="server">
<table id="tabDsp" runat="server"><tr><td><asp:Label ID="lblBuilding" runat="server" /><asp:Label ID="lblBuildingCode" runat="server" Visible="false" />
  <asp:Button ID="btnReturnMain" runat="server" Text="首页" OnClick="btnReturnMain_Click" />
  <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></td></tr></table>
<table id="tabQuery" runat="server" visible="false"><tr><td>
  <table id="Table2" runat="server"><tr>
    <td><asp:Label ID="lblFileName" runat="server" Text="文件名" /><asp:TextBox ID="txtFileName" runat="server" /></td>
    <td><asp:Label ID="lblNo" runat="server" Text="编号" /><asp:TextBox ID="txtNo" runat="server" /></td>
    <td><asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" /></td></tr></table>
</td></tr></table>
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
  <Columns>
    <asp:BoundColumn DataField="iNo" HeaderText="编号" />
    <asp:TemplateColumn HeaderText="文件">
      <ItemTemplate><a href='<%# Viewer(Eval("tFilePath")) + "?id=" + Eval("iId") %>'><%# Eval("tFileName") %></a></ItemTemplate>
    </asp:TemplateColumn>
    <asp:BoundColumn DataField="dIssueDate" HeaderText="发布日期" DataFormatString="{0:yyyy-MM-dd}" />
  </Columns>
</asp:DataGrid>
<asp:Literal ID="ltlFile" runat="server" />
</form>
</body>
</html>
