<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.doc_pic_disp_h5" %>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>照片</title></head>
<body>
<form id="form1" runat="server">
<asp:ImageButton ID="imgDoc" runat="server" Width="100%" AlternateText="返回" OnClick="imgDoc_Click" />
</form>
</body>
</html>
