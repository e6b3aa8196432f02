<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.cp_query_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>测评查询</title></head>
<body>
<form id="form1" runat="server">
<p>标题：<asp:Label ID="lblAuditTitle" runat="server" /></p>
<p>姓名：<asp:Label ID="txtName" runat="server" /> 户号：<asp:Label ID="txtUnitNo" runat="server" />
<asp:Label ID="lblOwnerId" runat="server" Visible="false" /><asp:Label ID="lblManager" runat="server" Visible="false" /><asp:Label ID="lblMobile" runat="server" Visible="false" /></p>
<p>小区：<asp:Label ID="lblBuilding" runat="server" />（<asp:Label ID="lblBuildingCode" runat="server" />）
<asp:Label ID="lblDate" runat="server" Text="日期：" /><asp:Label ID="txtCheckDate" runat="server" /></p>
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:HyperLinkColumn HeaderText="序号" DataTextField="iId" DataNavigateUrlField="iId" DataNavigateUrlFormatString="cp_result_add_h5.aspx?id={0}" />
<asp:BoundColumn HeaderText="日期" DataField="dCheckDate" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn HeaderText="项目" DataField="tItemName" />
<asp:BoundColumn HeaderText="问题" DataField="tOptionName" />
<asp:BoundColumn HeaderText="扣分" DataField="nScore" />
<asp:BoundColumn HeaderText="整改" DataField="tResult" />
</Columns>
</asp:DataGrid>
<p><asp:Label ID="lblCurrentIndex" runat="server" /> <asp:Label ID="lblPageCount" runat="server" /> <asp:Label ID="lblPageSize" runat="server" /></p>
<p><asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
</form>
</body>
</html>
