<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.repair_pic_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>报修拍照</title></head>
<body>
<form id="Form2" runat="server">
<p>操作员：<asp:Label ID="lblInputOper" runat="server" /> 日期：<asp:Label ID="lblInputDate" runat="server" /></p>
<p>上一张：<%= Session["tTempPicURL"] %></p>
<p><input type="file" accept="image/*" capture="camera" onchange="takePic(this)" /><input type="hidden" name="img" id="img" /></p>
<p><a href="repair_detail_h5.aspx">返回报修单</a></p>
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
