<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.vote_main_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>业主之家</title></head>
<body>
<form id="form1" runat="server">
<input type="hidden" id="txtOwnerId" />
<h3><asp:Label ID="Label1" runat="server" /><asp:Label ID="lblTitle" runat="server" /></h3>
<p><asp:ImageButton ID="ImageButton11" runat="server" AlternateText="信息公告" OnClick="ImageButton11_Click" />
<asp:ImageButton ID="ImageButton12" runat="server" AlternateText="巡查测评" OnClick="ImageButton12_Click" /></p>
<p><asp:ImageButton ID="ImageButton21" runat="server" AlternateText="社区服务" OnClick="ImageButton21_Click" />
<asp:ImageButton ID="ImageButton22" runat="server" AlternateText="缴费查询" OnClick="ImageButton22_Click" /></p>
<p><asp:Label ID="Label2" runat="server" /><a href="vote_building_h5.aspx">小区介绍</a></p>
<p><asp:HyperLink ID="hlkTelephone" runat="server" /></p>
<p><asp:HyperLink ID="hlkYWHPhone" runat="server" /></p>
<asp:Literal ID="ltlLocalStorage" runat="server" />
</form>
</body>
</html>
