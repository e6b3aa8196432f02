<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.AboutAdmin.AdminUser.admin_User_region" %>
<html>
<head><meta charset="utf-8" /><title>街道权限</title></head>
<body>
<form id="Form1" runat="server">
<table id="TABLE1" runat="server">
  <tr><td><asp:Label ID="Label1" runat="server" Text="登录名：" /><asp:Label ID="tUserName" runat="server" />
    <asp:Label ID="lblRemark" runat="server" Text="备注：" /><asp:Label ID="tNote" runat="server" /></td></tr>
  <tr><td><asp:Label ID="Label2" runat="server" Text="街道权限" /></td></tr>
  <tr><td><table id="TABLE3" runat="server"><tr><td>
    <asp:Label ID="lblDistrict" runat="server" Text="区县：" />
    <asp:DropDownList ID="ddlDistrict" runat="server" OnSelectedIndexChanged="ddlDistrict_SelectedIndexChanged"><asp:ListItem Value="">全部</asp:ListItem></asp:DropDownList>
    <asp:Button ID="btnOK" runat="server" Text="查询" OnClick="btnOK_Click" /></td></tr></table></td></tr>
  <tr><td><asp:Label ID="lblRegionList" runat="server" Text="勾选后保存：" />
    <asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
      <Columns>
        <asp:TemplateColumn HeaderText="选择"><ItemTemplate><asp:CheckBox ID="SelectCheckBox" runat="server" /></ItemTemplate></asp:TemplateColumn>
        <asp:BoundColumn DataField="tCode" HeaderText="代码" />
        <asp:BoundColumn DataField="tName" HeaderText="街道" />
      </Columns>
    </asp:DataGrid>
    <asp:Label ID="lblTotal" runat="server" /> <asp:Label ID="lblSelect" runat="server" /></td></tr>
  <tr><td><asp:Button ID="Button1" runat="server" Text="保存" OnClick="Button1_Click" />
    <asp:Label ID="lblDistrictList" runat="server" Visible="false" /><asp:Label ID="eid" runat="server" Visible="false" /><asp:Label ID="eword" runat="server" Visible="false" />
    <asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="admin_User.aspx">返回操作员列表</asp:HyperLink></td></tr>
</table>
<table id="TABLE2" runat="server" visible="false">
  <tr><td><asp:Label ID="Label6" runat="server" /><asp:HyperLink ID="HyperLink2" runat="server">返回</asp:HyperLink></td></tr>
</table>
</form>
</body>
</html>
