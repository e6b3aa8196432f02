<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.vote_video_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>视频</title></head>
<body>
<form id="form1" runat="server">
<asp:Literal ID="ltlFile" runat="server" />
<p><asp:FileUpload ID="FileUpload1" runat="server" /> <asp:Button ID="UploadButton" runat="server" Text="上传" OnClick="UploadButton_Click" /></p>
<p><asp:Label ID="UploadStatusLabel" runat="server" /></p>
</form>
</body>
</html>
