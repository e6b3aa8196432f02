<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.repair_recorder_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>报修录音</title></head>
<body>
<form id="Form2" runat="server">
<p>操作员：<asp:Label ID="lblInputOper" runat="server" /> 日期：<asp:Label ID="lblInputDate" runat="server" /></p>
<p><button type="button" id="rec" onclick="record()">开始录音</button> <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
</form>
<script>
var mr;
function record() {
  var b = document.getElementById('rec');
  if (mr) { mr.stop(); return; }
  navigator.mediaDevices.getUserMedia({ audio: true }).then(function (s) {
    var parts = [];
    mr = new MediaRecorder(s);
    mr.ondataavailable = function (e) { parts.push(e.data); };
    mr.onstop = function () {
      var x = new XMLHttpRequest();
      x.open('POST', 'repair_recorder_h5.aspx');
      x.onload = function () { location.href = x.responseURL; };
      x.send(new Blob(parts, { type: mr.mimeType }));
    };
    mr.start();
    b.textContent = '停止并发送';
  });
}
</script>
</body>
</html>
