<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.repair_video_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>报修视频</title></head>
<body>
<form id="Form2" runat="server" enctype="multipart/form-data">
<p>操作员：<asp:Label ID="lblInputOper" runat="server" /> 日期：<asp:Label ID="lblInputDate" runat="server" /></p>
<p>视频（10M以内）：<asp:FileUpload ID="FileUpload1" runat="server" accept="video/*" /></p>
<p><asp:Button ID="btnUpload" runat="server" Text="上传" OnClick="btnUpload_Click" /> <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
<asp:Literal ID="ltlVideo" runat="server" />
</form>
</body>
</html>
