<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.cp_edit_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>问题修改</title></head>
<body>
<form id="form1" runat="server">
<table id="TABLE2" runat="server">
<tr><td><asp:Label ID="lblCheckDate" runat="server" Text="巡查日期" /></td><td><asp:Label ID="txtCheckDate" runat="server" /> <asp:Label ID="txtBuilding" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblAuditOper" runat="server" Text="操作员" /></td><td><asp:Label ID="txtAuditOper" runat="server" /> 状态：<asp:Label ID="txtStatus" runat="server" /></td></tr>
</table>
<table id="TABLE4" runat="server">
<tr><td><asp:Label ID="lblItem" runat="server" Text="项目" /></td><td><asp:DropDownList ID="ddlItem" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlItem_SelectedIndexChanged" /></td></tr>
<tr><td><a name="lblOption"></a><asp:Label ID="lblOption" runat="server" Text="问题" /></td><td><asp:DropDownList ID="ddlOption" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlOption_SelectedIndexChanged" /></td></tr>
<tr><td>描述</td><td><asp:TextBox ID="txtOption" runat="server" OnTextChanged="txtOption_TextChanged" /></td></tr>
<tr><td>扣分</td><td><asp:Label ID="lblScore" runat="server" /> 需拍照：<asp:Label ID="lblNeedPic" runat="server" /> 标准：<asp:Label ID="lblStandardCode" runat="server" /></td></tr>
</table>
<p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" /> <asp:Button ID="btnDelete" runat="server" Text="删除" OnClick="btnDelete_Click" OnClientClick="return confirm('确认删除?')" />
<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
<table id="TABLE5" runat="server">
<tr><td>照片（勾选的删除）<asp:CheckBoxList ID="lstPic" runat="server" RepeatColumns="2" /></td></tr>
</table>
<p><asp:Button ID="btnOK" runat="server" Text="保存照片" OnClick="btnOK_Click" /></p>
</form>
</body>
</html>
