<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.repair_detail_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>报修单</title></head>
<body>
<form id="Form2" runat="server">
<table id="tabEdit" runat="server">
<tr><td>报修单 <asp:Label ID="lblRepairRequestId" runat="server" /> <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></td></tr>
<tr><td><asp:Label ID="lblBuilding" runat="server" />（<asp:Label ID="lblBuildingCode" runat="server" />） <asp:Label ID="txtUnitNo" runat="server" /> <asp:Label ID="txtName" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblCreateTime" runat="server" /> <asp:HyperLink ID="hlkMobile" runat="server" /></td></tr>
<tr><td>维修内容：<asp:Label ID="lblContent" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblStatus" runat="server" /></td></tr>
</table>
<asp:Literal ID="ltlRepairLog" runat="server" />
<asp:Literal ID="lblReply" runat="server" />
<table id="tabSend" runat="server">
<tr><td><asp:TextBox ID="txtReply" runat="server" /> <asp:Button ID="btnOK" runat="server" Text="回复" OnClick="btnOK_Click" /></td></tr>
<tr><td><asp:Button ID="btnPic" runat="server" Text="拍照" OnClick="btnPic_Click" />
<asp:Button ID="btnVedio" runat="server" Text="视频" OnClick="btnVedio_Click" />
<asp:Button ID="btnRecorder" runat="server" Text="录音" OnClick="btnRecorder_Click" />
<asp:Button ID="btnInvite" runat="server" Text="邀请" OnClick="btnInvite_Click" /></td></tr>
</table>
<table id="tabClose" runat="server" visible="false">
<tr><td><asp:Button ID="btnClose" runat="server" Text="关闭报修单" OnClick="btnClose_Click" /></td></tr>
</table>
<table id="tabConfirm" runat="server" visible="false">
<tr><td>请评价：<asp:RadioButtonList ID="rblScore" runat="server">
<asp:ListItem>非常不满意</asp:ListItem><asp:ListItem>不满意</asp:ListItem><asp:ListItem>一般</asp:ListItem><asp:ListItem>满意</asp:ListItem><asp:ListItem Selected="True">非常满意</asp:ListItem>
</asp:RadioButtonList></td></tr>
<tr><td><asp:Button ID="btnConfirm" runat="server" Text="确认关闭" OnClick="btnConfirm_Click" /> <asp:Button ID="btnReturn2" runat="server" Text="返回" OnClick="btnReturn_Click" /></td></tr>
</table>
</form>
</body>
</html>
