<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.WebVote.vote_ownerlist" %>
<%@ Register TagPrefix="uc" TagName="indexhead" Src="~/WebData/indexhead.ascx" %>
<html>
<head><meta charset="utf-8" /><title>业主信息</title></head>
<body>
<form id="Form1" runat="server">
<uc:indexhead ID="indexhead1" runat="server" />
<h3><asp:Label ID="Label5" runat="server" Text="业委会信息管理系统--业主信息" /></h3>
<p><asp:Label ID="lblBuilding" runat="server" Text="小区：" /><asp:TextBox ID="txtBuilding" runat="server" ReadOnly="true" />
<asp:TextBox ID="txtBuildingCode" runat="server" ReadOnly="true" Visible="false" /></p>
<p><asp:Label ID="lblName" runat="server" Text="姓名：" /><asp:TextBox ID="txtName" runat="server" />
<asp:Label ID="lblUnitNo" runat="server" Text="栋室号：" /><asp:TextBox ID="txtUnitNo" runat="server" />
<asp:Label ID="lblMobile" runat="server" Text="手机：" /><asp:TextBox ID="txtMobile" runat="server" />
<asp:Label ID="lblOwnerList" runat="server" Text="业主名单：" /><asp:TextBox ID="txtOwnerList" runat="server" /></p>
<p><asp:Label ID="lblProperty" runat="server" Text="类别：" />
<asp:DropDownList ID="ddlProperty" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlProperty_SelectedIndexChanged">
<asp:ListItem Value="0">业主</asp:ListItem><asp:ListItem Value="1">物业</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblManager" runat="server" Text="管理人员：" />
<asp:DropDownList ID="ddlManager" runat="server"><asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="2">否</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblVote" runat="server" Text="投票权：" />
<asp:DropDownList ID="ddlVote" runat="server"><asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="2">否</asp:ListItem></asp:DropDownList>
<asp:Button ID="btnOK" runat="server" Text="查询" OnClick="btnOK_Click" />
<asp:HyperLink ID="hlkAdd2" runat="server" NavigateUrl="vote_ownerlist_add.aspx">新增</asp:HyperLink>
<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" />
<asp:Label ID="lblMssage" runat="server" /></p>
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="tUnitNo" HeaderText="栋室号" />
<asp:BoundColumn DataField="tName" HeaderText="姓名" />
<asp:BoundColumn DataField="tNickName" HeaderText="昵称" />
<asp:BoundColumn DataField="tMobile" HeaderText="手机" />
<asp:BoundColumn DataField="tOwnerList" HeaderText="业主名单" />
<asp:BoundColumn DataField="nArea" HeaderText="面积" />
<asp:TemplateColumn HeaderText="管理人员"><ItemTemplate><%# Eval("bManager").ToString() == "-1" ? "是" : "否" %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="投票权"><ItemTemplate><%# Eval("bVote").ToString() == "-1" ? "是" : "否" %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="tKind" HeaderText="类别" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href='vote_ownerlist_edit.aspx?id=<%# Eval("iId") %>'>编辑</a>
<a href='vote_ownerlist_delete.aspx?id=<%# Eval("iId") %>' onclick="return confirm('确定删除？')">删除</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p><asp:HyperLink ID="hlkAdd" runat="server" NavigateUrl="vote_ownerlist_add.aspx">新增</asp:HyperLink>
<asp:Button ID="btnReturn2" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
</form>
</body>
</html>
