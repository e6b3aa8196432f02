<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.cp_pic_edit_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>清理照片</title></head>
<body>
<form id="Form2" runat="server">
<p>巡查员：<asp:Label ID="lblCheckOper" runat="server" /> 日期：<asp:Label ID="lblCheckDate" runat="server" /></p>
<p>小区：<asp:Label ID="lblBuilding" runat="server" />（<asp:Label ID="lblBuildingCode" runat="server" />） <asp:Label ID="lblStatus" runat="server" /></p>
<asp:Panel ID="Panel2" runat="server">
<p><asp:Label ID="lblPic" runat="server" Text="未登记的照片（勾选的删除）" /></p>
<asp:CheckBoxList ID="lstPic" runat="server" RepeatColumns="2" />
</asp:Panel>
<p><asp:Button ID="btnAll" runat="server" Text="全选" OnClick="btnAll_Click" /> <asp:Button ID="btnOK" runat="server" Text="删除" OnClick="btnOK_Click" />
<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /> <asp:Button ID="btnReturn2" runat="server" Text="返回" OnClick="btnReturn_Click" Visible="false" /></p>
</form>
</body>
</html>
