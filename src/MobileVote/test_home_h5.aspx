<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.test_home_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>测试</title></head>
<body>
<form id="form1" runat="server">
<p><asp:Button ID="Button1" runat="server" Text="业主首页" OnClick="Button1_Click" />
  <asp:Button ID="Button2" runat="server" Text="重新登录" OnClick="Button2_Click" />
  <asp:Button ID="Button3" runat="server" Text="PDF测试" OnClick="Button3_Click" />
  <asp:Button ID="Button4" runat="server" Text="动态文本框" OnClick="Button4_Click" />
  <asp:Button ID="Button5" runat="server" Text="读取文本框" OnClick="Button5_Click" /></p>
<p><asp:Label ID="lblOwnerId" runat="server" Text="OwnerId" /><asp:TextBox ID="txtOwnerId" runat="server" />
  <asp:Label ID="lblOwnerIdNew" runat="server" Text="新OwnerId" /><asp:TextBox ID="txtOwnerIdNew" runat="server" />
  <asp:TextBox ID="text" runat="server" /></p>
<asp:Literal ID="ltlFile" runat="server" />
</form>
</body>
</html>
