<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.doc_upload_pic_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>拍照发布</title></head>
<body>
<form id="Form2" runat="server">
<p>拍照发布为图片文档 <asp:Label ID="lblFileName" runat="server" /><asp:Label ID="lblDocId" runat="server" /></p>
<p>操作员：<asp:Label ID="lblInputOper" runat="server" /> 日期：<asp:Label ID="lblInputDate" runat="server" /></p>
<p><input type="file" accept="image/*" capture="camera" onchange="takePic(this)" /><input type="hidden" name="img" id="img" /></p>
<p><%= Message %></p>
<p><a href="doc_upload_h5.aspx">返回文档列表</a></p>
</form>
<script>
function takePic(f) {
  var r = new FileReader();
  r.onload = function () { document.getElementById('img').value = r.result; document.getElementById('Form2').submit(); };
  r.readAsDataURL(f.files[0]);
}
</script>
</body>
</html>
