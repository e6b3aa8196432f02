<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.WebVote.vote_doclist" %>
<%@ Register TagPrefix="uc" TagName="indexhead" Src="~/WebData/indexhead.ascx" %>
<html>
<head><meta charset="utf-8" /><title>文件管理</title></head>
<body>
<form id="Form1" runat="server">
<uc:indexhead ID="indexhead1" runat="server" />
<h3><asp:Label ID="Label5" runat="server" Text="业委会信息管理系统--文件管理" /></h3>
<p><asp:Label ID="lblBuilding" runat="server" Text="小区：" /><asp:TextBox ID="txtBuilding" runat="server" ReadOnly="true" />
<asp:TextBox ID="txtBuildingCode" runat="server" ReadOnly="true" Visible="false" />
<asp:Label ID="Label2" runat="server" Text="类别：" /><asp:DropDownList ID="ddlClass" runat="server" />
<asp:Label ID="lblFileName" runat="server" Text="文件名：" /><asp:TextBox ID="txtFileName" runat="server" /></p>
<p><asp:Label ID="lblDisp" runat="server" Text="显示：" />
<asp:DropDownList ID="ddlDisp" runat="server"><asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="2">否</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblVote" runat="server" Text="投票：" />
<asp:DropDownList ID="ddlVote" runat="server"><asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="2">否</asp:ListItem></asp:DropDownList>
<asp:Label ID="lblManager" runat="server" Text="仅管理人员：" />
<asp:DropDownList ID="ddlManager" runat="server"><asp:ListItem Value="0">全部</asp:ListItem><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="2">否</asp:ListItem></asp:DropDownList></p>
<p><asp:Label ID="lblIssueDate1" runat="server" Text="发布日期：" /><asp:TextBox ID="txtIssueDate1" runat="server" />
<asp:Button ID="btnSelect1" runat="server" Text="选择" OnClick="btnSelect1_Click" />
<asp:Calendar ID="calIssueDate1" runat="server" Visible="false" OnSelectionChanged="calIssueDate1_SelectionChanged" />
<asp:Label ID="lblIssueDate2" runat="server" Text="至" /><asp:TextBox ID="txtIssueDate2" runat="server" />
<asp:Button ID="btnSelect2" runat="server" Text="选择" OnClick="btnSelect2_Click" />
<asp:Calendar ID="calIssueDate2" runat="server" Visible="false" OnSelectionChanged="calIssueDate2_SelectionChanged" /></p>
<p><asp:Button ID="btnOK" runat="server" Text="查询" OnClick="btnOK_Click" />
<asp:HyperLink ID="hlkAdd2" runat="server" NavigateUrl="vote_doclist_add.aspx">新增</asp:HyperLink>
<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" />
<asp:Label ID="lblMssage" runat="server" /></p>
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:BoundColumn DataField="iNo" HeaderText="编号" />
<asp:HyperLinkColumn DataTextField="tFileName" DataNavigateUrlField="iId" DataNavigateUrlFormatString="doc_view.aspx?id={0}" HeaderText="文件名" />
<asp:BoundColumn DataField="tClass" HeaderText="类别" />
<asp:BoundColumn DataField="tStatus" HeaderText="状态" />
<asp:BoundColumn DataField="dIssueDate" HeaderText="发布日期" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn DataField="dDeadLine" HeaderText="截止日期" DataFormatString="{0:yyyy-MM-dd}" />
<asp:TemplateColumn HeaderText="显示"><ItemTemplate><%# Eval("bDisp").ToString() == "-1" ? "是" : "否" %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="投票"><ItemTemplate><%# Eval("bVote").ToString() == "-1" ? "是" : "否" %></ItemTemplate></asp:TemplateColumn>
<asp:TemplateColumn HeaderText="仅管理人员"><ItemTemplate><%# Eval("bManager").ToString() == "-1" ? "是" : "否" %></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn DataField="tInputOper" HeaderText="发布人" />
<asp:TemplateColumn HeaderText="操作"><ItemTemplate><a href='vote_doclist_edit.aspx?id=<%# Eval("iId") %>'>编辑</a>
<a href='vote_doclist_delete.aspx?id=<%# Eval("iId") %>' onclick="return confirm('确定隐藏？')">隐藏</a></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p><asp:HyperLink ID="hlkAdd" runat="server" NavigateUrl="vote_doclist_add.aspx">新增</asp:HyperLink>
<asp:Button ID="btnReturn2" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
</form>
</body>
</html>
