<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.doc_pdf_list_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>PDF附件</title></head>
<body>
<form id="form1" runat="server">
<table id="tabDsp" runat="server"><tr><td><asp:Label ID="lblFileName" runat="server" /> <asp:Label ID="lblBuilding" runat="server" />
  <asp:Label ID="lblBuildingCode" runat="server" Visible="false" />
  <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></td></tr></table>
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
  <Columns>
    <asp:HyperLinkColumn DataTextField="htmlFileName" DataNavigateUrlField="iId" DataNavigateUrlFormatString="doc_pdf_disp_h5.aspx?id={0}" HeaderText="附件" />
    <asp:BoundColumn DataField="dUpdtDate" HeaderText="上传日期" DataFormatString="{0:yyyy-MM-dd}" />
    <asp:BoundColumn DataField="tUpdtOper" HeaderText="上传人" />
  </Columns>
</asp:DataGrid>
<asp:Literal ID="ltlFile" runat="server" />
</form>
</body>
</html>
