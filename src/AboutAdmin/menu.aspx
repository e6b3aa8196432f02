<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.AboutAdmin.menu" %>
<%@ Register TagPrefix="uc" TagName="menu" Src="~/AboutAdminData/menu.ascx" %>
<html>
<head><meta charset="utf-8" /><title>菜单</title><base target="main" /></head>
<body>
<p><asp:Label ID="Label1" runat="server" Text="后台管理" /></p>
<p><asp:HyperLink ID="hplMain" runat="server" NavigateUrl="main.aspx">首页</asp:HyperLink>
  <asp:HyperLink ID="hplHome" runat="server" NavigateUrl="~/WebVote/index.aspx" Target="_top">业委会</asp:HyperLink></p>
<uc:menu ID="Menu1" runat="server" />
<p><asp:Label ID="Label2" runat="server" Text="常用" /></p>
<p><asp:HyperLink ID="hplUser" runat="server" NavigateUrl="AdminUser/admin_User.aspx">操作员管理</asp:HyperLink></p>
<p><asp:HyperLink ID="HyperLink6" runat="server" NavigateUrl="AdminUser/admin_User_add.aspx">添加操作员</asp:HyperLink></p>
<p><asp:HyperLink ID="hplPassEdit" runat="server" NavigateUrl="Admin/admin_passedit.aspx">修改密码</asp:HyperLink></p>
<p><asp:HyperLink ID="hplLogout" runat="server" NavigateUrl="logout.aspx" Target="_top">退出</asp:HyperLink></p>
</body>
</html>
