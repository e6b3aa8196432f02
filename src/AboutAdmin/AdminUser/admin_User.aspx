<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.AboutAdmin.AdminUser.admin_User" %>
<html>
<head><meta charset="utf-8" /><title>操作员管理</title></head>
<body>
<form id="Form1" runat="server">
<p>操作员管理
  <asp:RadioButtonList ID="rblIsValid" runat="server" RepeatDirection="Horizontal" RepeatLayout="Flow" AutoPostBack="true" OnSelectedIndexChanged="rblIsValid_SelectedIndexChanged">
    <asp:ListItem Value="-1" Selected="True">有效</asp:ListItem>
    <asp:ListItem Value="0">无效</asp:ListItem>
  </asp:RadioButtonList>
  <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="admin_User_add.aspx">添加操作员</asp:HyperLink>
  <asp:Button ID="btnOutput" runat="server" Text="导出Excel" OnClick="btnOutput_Click" CausesValidation="false" />
  <asp:HyperLink ID="lnkReturn" runat="server" NavigateUrl="../main.aspx">返回</asp:HyperLink></p>
<asp:DataGrid ID="DataGridAdmin" runat="server" AutoGenerateColumns="false" OnSelectedIndexChanged="DataGridAdmin_SelectedIndexChanged">
  <Columns>
    <asp:BoundColumn DataField="tUserName" HeaderText="用户名" />
    <asp:BoundColumn DataField="tNote" HeaderText="备注" />
    <asp:BoundColumn DataField="tMobile" HeaderText="手机" />
    <asp:BoundColumn DataField="tBuilding" HeaderText="楼盘" />
    <asp:TemplateColumn HeaderText="权限"><ItemTemplate><%# GetPower(Eval("nUserPower").ToString()) %></ItemTemplate></asp:TemplateColumn>
    <asp:HyperLinkColumn Text="编辑" DataNavigateUrlField="iId" DataNavigateUrlFormatString="admin_User_edit.aspx?id={0}" />
    <asp:HyperLinkColumn Text="删除" DataNavigateUrlField="iId" DataNavigateUrlFormatString="admin_user_del.aspx?id={0}" />
  </Columns>
</asp:DataGrid>
</form>
</body>
</html>
