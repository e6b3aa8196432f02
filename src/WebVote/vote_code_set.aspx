<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.WebVote.vote_code_set" %>
<%@ Register TagPrefix="uc" TagName="indexhead" Src="~/WebData/indexhead.ascx" %>
<html>
<head><meta charset="utf-8" /><title>代码设定</title></head>
<body>
<form id="Form1" runat="server">
<uc:indexhead ID="indexhead1" runat="server" />
<h3><asp:Label ID="Label5" runat="server" /><asp:Label ID="lblTitle" runat="server" /></h3>
<p><asp:Label ID="lblBuilding" runat="server" Text="小区：" /><asp:TextBox ID="txtBuilding" runat="server" ReadOnly="true" />
<asp:TextBox ID="txtBuildingCode" runat="server" ReadOnly="true" Visible="false" />
<asp:Label ID="lblCode" runat="server" Text="代码：" /><asp:TextBox ID="txtCode" runat="server" />
<asp:Label ID="lblName" runat="server" Text="名称：" /><asp:TextBox ID="txtName" runat="server" />
<asp:Button ID="btnOK" runat="server" Text="查询" OnClick="btnOK_Click" />
<asp:HyperLink ID="HyperLink2" runat="server" NavigateUrl="vote_code_set_add.aspx">新增</asp:HyperLink>
<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" />
<asp:Label ID="lblMssage" runat="server" /></p>
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="tCode" HeaderText="代码" />
<asp:BoundColumn DataField="tName" HeaderText="名称" />
<asp:BoundColumn DataField="tIndexCode" HeaderText="索引码" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href='vote_code_set_edit.aspx?id=<%# Eval("iId") %>'>编辑</a>
<a href='vote_code_set_delete.aspx?id=<%# Eval("iId") %>' onclick="return confirm('确定删除？')">删除</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p><asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="vote_code_set_add.aspx">新增</asp:HyperLink>
<asp:Button ID="btnReturn2" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
</form>
</body>
</html>
