<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.doc_upload_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>文档发布</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<table id="tabDsp" runat="server">
<tr><td>小区：<asp:Label ID="lblBuilding" runat="server" />（<asp:Label ID="lblBuildingCode" runat="server" />）</td></tr>
<tr><td><asp:Button ID="btnSelect" runat="server" Text="发布文档" OnClick="btnSelect_Click" />
<asp:Button ID="btnPdfUpload" runat="server" Text="发布PDF" OnClick="btnPdfUpload_Click" />
<asp:Button ID="btnOK" runat="server" Text="拍照发布" OnClick="btnOK_Click" />
<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></td></tr>
</table>
<table id="tabQuery" runat="server" visible="false">
<tr><td><input type="file" name="f" /> <asp:Button ID="btnUpload" runat="server" Text="上传" OnClick="btnUpload_Click" /></td></tr>
</table>
<p><%= Message %></p>
<asp:Literal ID="ltlFile" runat="server" />
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:HyperLinkColumn HeaderText="文件名（点击编辑）" DataTextField="tFileName" DataNavigateUrlField="iId" DataNavigateUrlFormatString="doc_edit_h5.aspx?id={0}" />
<asp:BoundColumn HeaderText="类别" DataField="tClass" />
<asp:BoundColumn HeaderText="发布日期" DataField="dIssueDate" DataFormatString="{0:yyyy-MM-dd}" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
