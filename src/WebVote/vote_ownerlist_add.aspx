<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.WebVote.vote_ownerlist_add" %>
<html>
<head><meta charset="utf-8" /><title>业主信息--新增</title></head>
<body>
<form id="Form1" runat="server">
<h3>业委会信息管理系统--业主信息新增</h3>
<table id="TABLE1" runat="server">
<tr><td><asp:Label ID="lblBuilding" runat="server" Text="小区" /></td><td><asp:TextBox ID="txtBuilding" runat="server" ReadOnly="true" /><asp:TextBox ID="txtBuildingCode" runat="server" ReadOnly="true" Visible="false" /></td></tr>
<tr><td><asp:Label ID="lblName" runat="server" Text="姓名" /></td><td><asp:TextBox ID="txtName" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblNickName" runat="server" Text="昵称" /></td><td><asp:TextBox ID="txtNickName" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblMobile" runat="server" Text="手机" /></td><td><asp:TextBox ID="txtMobile" runat="server" /></td></tr>
<tr><td>密码</td><td><asp:TextBox ID="txtPassword" runat="server" /></td></tr>
<tr><td>身份证号</td><td><asp:TextBox ID="txtIdentifyCode" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblUnitNo" runat="server" Text="栋室号" /></td><td><asp:DropDownList ID="ddlUnitNo" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlUnitNo_SelectedIndexChanged" /></td></tr>
<tr><td><asp:Label ID="lblBuildingNo" runat="server" Text="楼栋" /></td><td><asp:DropDownList ID="ddlBuildingNo" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblFloor" runat="server" Text="楼层" /></td><td><asp:TextBox ID="txtFloor" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblRoomNo" runat="server" Text="室号" /></td><td><asp:DropDownList ID="ddlRoomNo" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblArea" runat="server" Text="面积" /></td><td><asp:TextBox ID="txtArea" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblKind" runat="server" Text="类别" /></td><td><asp:DropDownList ID="ddlKind" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblManager" runat="server" Text="管理人员" /></td><td><asp:DropDownList ID="ddlManager" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="2" Selected="true">否</asp:ListItem></asp:DropDownList></td></tr>
<tr><td><asp:Label ID="lblVote" runat="server" Text="投票权" /></td><td><asp:DropDownList ID="ddlVote" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="2" Selected="true">否</asp:ListItem></asp:DropDownList></td></tr>
<tr><td><asp:Label ID="lblUserPower" runat="server" Text="用户权限" /></td><td><asp:DropDownList ID="ddlUserPower" runat="server"><asp:ListItem Value="0">普通</asp:ListItem><asp:ListItem Value="1">管理</asp:ListItem></asp:DropDownList></td></tr>
<tr><td><asp:Label ID="lblOwnerList" runat="server" Text="业主名单" /></td><td><asp:TextBox ID="txtOwnerList" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblAmount1" runat="server" Text="金额1" /></td><td><asp:TextBox ID="txtAmount1" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblAmount2" runat="server" Text="金额2" /></td><td><asp:TextBox ID="txtAmount2" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblAmount3" runat="server" Text="金额3" /></td><td><asp:TextBox ID="txtAmount3" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblAmount4" runat="server" Text="金额4" /></td><td><asp:TextBox ID="txtAmount4" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblRemark" runat="server" Text="备注" /></td><td><asp:TextBox ID="txtRemark" runat="server" /></td></tr>
</table>
<table id="TABLE2" runat="server"><tr><td><asp:Button ID="btnOK" runat="server" Text="保存" OnClick="btnOK_Click" />
<asp:Label ID="Label6" runat="server" ForeColor="Red" />
<asp:HyperLink ID="HyperLink2" runat="server" NavigateUrl="vote_ownerlist.aspx">返回业主信息</asp:HyperLink>
<asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="index.aspx">首页</asp:HyperLink></td></tr></table>
</form>
</body>
</html>
