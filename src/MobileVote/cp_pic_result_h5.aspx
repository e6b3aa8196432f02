<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.cp_pic_result_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>整改拍照</title></head>
<body>
<form id="Form2" runat="server">
<p>问题：<asp:Label ID="lblOptionName" runat="server" /></p>
<p>日期：<asp:Label ID="lblCheckDate" runat="server" /> 小区：<asp:Label ID="lblBuilding" runat="server" /> <asp:Label ID="lblCheckOper" runat="server" /></p>
<p>上一张：<%= Session["tTempPicURL"] %></p>
<p><input type="file" accept="image/*" capture="camera" onchange="takePic(this)" /><input type="hidden" name="img" id="img" /></p>
<p><a href="cp_result_add_h5.aspx">返回整改</a> <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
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
