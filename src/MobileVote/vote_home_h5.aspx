<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.vote_home_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>业主之家</title></head>
<body>
<form id="form1" runat="server">
<h3><asp:Label ID="lblTitle" runat="server" /></h3>
<p><asp:Label ID="lblAddress" runat="server" /></p>
<p><asp:ImageButton ID="ImageButton1" runat="server" AlternateText="进入" OnClick="ImageButton1_Click" /></p>
<asp:TextBox ID="txtOwnerId" runat="server" style="display:none" />
<p><asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" /></p>
</form>
<script>document.getElementById('txtOwnerId').value = localStorage.getItem('OwnerId') || '';</script>
</body>
</html>
