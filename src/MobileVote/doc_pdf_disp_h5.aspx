<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.doc_pdf_disp_h5" %>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>PDF附件</title>
<link rel="stylesheet" href="../lib/node_modules/pdfh5/css/pdfh5.css" />
<script src="../lib/node_modules/pdfh5/js/pdf.js"></script>
<script src="../lib/node_modules/pdfh5/js/pdf.worker.js"></script>
<script src="../lib/node_modules/jquery/dist/jquery.min.js"></script>
<script src="../lib/node_modules/pdfh5/js/pdfh5.js"></script>
</head>
<body>
<form id="form1" runat="server">
<p><asp:TextBox ID="txtDocNameS" runat="server" ReadOnly="true" /><asp:Label ID="lblDocNo" runat="server" />
  <asp:Label ID="lblDocId" runat="server" Visible="false" /><asp:TextBox ID="txtDocName" runat="server" style="display:none" /></p>
<p><asp:Button ID="btnReturnMain" runat="server" Text="首页" OnClick="btnReturnMain_Click" />
  <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" />
  <asp:Button ID="btnDownload" runat="server" Text="下载" OnClick="btnDownload_Click" /></p>
<asp:Literal ID="ltlDownLoad" runat="server" />
</form>
<div id="app">正在打开……</div>
<div id="demo" style="display:none"></div>
<asp:Literal ID="ltlFile" runat="server" />
</body>
</html>
