<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.doc_upload_pdf_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>发布PDF文档</title></head>
<body>
<form id="form1" runat="server" enctype="multipart/form-data">
<table id="tabDsp" runat="server">
<tr><td>小区：<asp:Label ID="lblBuilding" runat="server" />（<asp:Label ID="lblBuildingCode" runat="server" />）</td></tr>
<tr><td><asp:Button ID="btnSelect" runat="server" Text="选择PDF文件" OnClick="btnSelect_Click" />
<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></td></tr>
</table>
<table id="tabQuery" runat="server" visible="false">
<tr><td><input type="text" id="txtPath" runat="server" readonly="readonly" /></td></tr>
<tr><td><input type="file" id="f" runat="server" accept=".pdf" onchange="document.getElementById('txtPath').value=this.value" />
<asp:Button ID="btnUpload" runat="server" Text="上传" OnClick="btnUpload_Click" /></td></tr>
</table>
<p><%= Message %></p>
<asp:Literal ID="ltlFile" runat="server" />
</form>
</body>
</html>
