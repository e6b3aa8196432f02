<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.WebVote.vote_code_set_add" %>
<html>
<head><meta charset="utf-8" /><title>代码--新增</title></head>
<body>
<form id="Form1" runat="server">
<h3><asp:Label ID="lblTitle" runat="server" /> <asp:Button ID="btnReturn2" runat="server" Text="返回" OnClick="btnReturn_Click" /></h3>
<table id="TABLE1" runat="server">
<tr><td><asp:Label ID="lblBuilding" runat="server" Text="小区" /></td><td><asp:TextBox ID="txtBuilding" runat="server" ReadOnly="true" /><asp:TextBox ID="txtBuildingCode" runat="server" ReadOnly="true" Visible="false" /></td></tr>
<tr><td><asp:Label ID="lblCode" runat="server" Text="代码" /></td><td><asp:TextBox ID="txtCode" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblName" runat="server" Text="名称" /></td><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
</table>
<table id="TABLE2" runat="server"><tr><td><asp:Button ID="btnOK" runat="server" Text="保存" OnClick="btnOK_Click" />
<asp:Label ID="Label6" runat="server" ForeColor="Red" />
<asp:Button ID="Button1" runat="server" Text="返回" OnClick="btnReturn_Click" /></td></tr></table>
</form>
</body>
</html>
