<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.cp_pic_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>问题拍照</title></head>
<body>
<form id="Form2" runat="server">
<p>巡查员：<%= Session["CheckOper"] %> 日期：<%= Session["CheckDate"] %> 小区：<%= Session["Building"] %></p>
<p><input type="file" accept="image/*" capture="camera" onchange="takePic(this)" /><input type="hidden" name="img" id="img" /></p>
<p>上一张：<%= Session["tTempPicURL"] %></p>
<p><a href="cp_add_h5.aspx">登记问题</a> <a href="cp_list_new_h5.aspx">返回</a></p>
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
