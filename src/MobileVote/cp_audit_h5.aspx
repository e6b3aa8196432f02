<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.cp_audit_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>测评审核</title></head>
<body>
<form id="Form2" runat="server">
<p>姓名：<asp:Label ID="txtName" runat="server" /> 户号：<asp:Label ID="txtUnitNo" runat="server" />
<asp:Label ID="lblOwnerId" runat="server" Visible="false" /><asp:Label ID="lblManager" runat="server" Visible="false" /><asp:Label ID="lblMobile" runat="server" Visible="false" /></p>
<p>小区：<asp:Label ID="lblBuilding" runat="server" />（<asp:Label ID="lblBuildingCode" runat="server" />）
<asp:Label ID="lblDate" runat="server" Text="日期：" /><asp:Label ID="txtCheckDate" runat="server" /></p>
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateColumn HeaderText="发布"><ItemTemplate><asp:CheckBox ID="SelectCheckBox" runat="server" /></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn HeaderText="序号" DataField="iId" />
<asp:BoundColumn HeaderText="小区" DataField="tBuilding" />
<asp:BoundColumn HeaderText="日期" DataField="dCheckDate" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn HeaderText="问题" DataField="tOptionName" />
<asp:BoundColumn HeaderText="扣分" DataField="nScore" />
<asp:BoundColumn HeaderText="巡查员" DataField="tCheckOper" />
</Columns>
</asp:DataGrid>
<p><asp:Label ID="lblAuditTitle" runat="server" Text="发布标题" /> <asp:TextBox ID="txtAuditTitle" runat="server" /> <asp:Label ID="lblMsg" runat="server" /></p>
<p><asp:Button ID="btnOK" runat="server" Text="发布所选" OnClick="btnOK_Click" /> <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
</form>
</body>
</html>
