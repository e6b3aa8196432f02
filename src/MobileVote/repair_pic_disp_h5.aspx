<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.repair_pic_disp_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>报修照片</title></head>
<body>
<form id="form1" runat="server">
<asp:ImageButton ID="imgRepair" runat="server" OnClick="imgRepair_Click" AlternateText="点击返回" />
</form>
</body>
</html>
