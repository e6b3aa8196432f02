<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.WebVote.vote_unitnolist_add" %>
<html>
<head><meta charset="utf-8" /><title>栋室号--新增</title></head>
<body>
<form id="Form1" runat="server">
<h3>业委会信息管理系统--栋室号新增 <asp:Button ID="Button1" runat="server" Text="返回" OnClick="btnReturn_Click" /></h3>
<table id="TABLE1" runat="server">
<tr><td><asp:Label ID="lblBuilding" runat="server" Text="小区" /></td><td><asp:TextBox ID="txtBuilding" runat="server" ReadOnly="true" /><asp:TextBox ID="txtBuildingCode" runat="server" ReadOnly="true" Visible="false" /></td></tr>
<tr><td><asp:Label ID="lblBuildingNo" runat="server" Text="楼栋" /></td><td><asp:DropDownList ID="ddlBuildingNo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlBuildingNo_SelectedIndexChanged" /></td></tr>
<tr><td><asp:Label ID="lblFloor" runat="server" Text="楼层" /></td><td><asp:TextBox ID="txtFloor" runat="server" AutoPostBack="true" OnTextChanged="txtFloor_TextChanged" /></td></tr>
<tr><td><asp:Label ID="lblRoomNo" runat="server" Text="室号" /></td><td><asp:DropDownList ID="ddlRoomNo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlRoomNo_SelectedIndexChanged" /></td></tr>
<tr><td><asp:Label ID="lblUnitNo" runat="server" Text="栋室号" /></td><td><asp:TextBox ID="txtUnitNo" runat="server" ReadOnly="true" /></td></tr>
</table>
<table id="TABLE2" runat="server"><tr><td><asp:Button ID="btnOK" runat="server" Text="保存" OnClick="btnOK_Click" />
<asp:Label ID="Label6" runat="server" ForeColor="Red" />
<asp:HyperLink ID="HyperLink2" runat="server" NavigateUrl="vote_unitnolist.aspx">返回栋室号</asp:HyperLink>
<asp:Button ID="btnReturn2" runat="server" Text="返回" OnClick="btnReturn_Click" /></td></tr></table>
</form>
</body>
</html>
