<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.cp_list_new_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>巡查登记</title></head>
<body>
<form id="form1" runat="server">
<p>巡查员：<asp:Label ID="txtName" runat="server" /> 户号：<asp:Label ID="txtUnitNo" runat="server" />
<asp:Label ID="lblOwnerId" runat="server" Visible="false" /><asp:Label ID="lblManager" runat="server" Visible="false" /><asp:Label ID="lblMobile" runat="server" Visible="false" /></p>
<p>小区：<asp:Label ID="lblBuilding" runat="server" />（<asp:Label ID="lblBuildingCode" runat="server" />）
<asp:Label ID="lblDate" runat="server" Text="巡查日期：" /><asp:Label ID="txtCheckDate" runat="server" /></p>
<p><asp:Button ID="btnOK" runat="server" Text="开始巡查（拍照）" OnClick="btnOK_Click" />
<asp:Button ID="btnDJ" runat="server" Text="登记问题" OnClick="btnDJ_Click" />
<asp:Button ID="btnPic" runat="server" Text="清理照片" OnClick="btnPic_Click" />
<asp:Button ID="btnResult" runat="server" Text="整改查询" OnClick="btnResult_Click" />
<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:HyperLinkColumn HeaderText="序号" DataTextField="iId" DataNavigateUrlField="iId" DataNavigateUrlFormatString="cp_edit_h5.aspx?id={0}" />
<asp:BoundColumn HeaderText="项目" DataField="tItemName" />
<asp:BoundColumn HeaderText="问题" DataField="tOptionName" />
<asp:BoundColumn HeaderText="扣分" DataField="nScore" />
<asp:BoundColumn HeaderText="标准" DataField="tStandardCode" />
</Columns>
</asp:DataGrid>
<p><asp:Label ID="lblCurrentIndex" runat="server" /> <asp:Label ID="lblPageCount" runat="server" /> <asp:Label ID="lblPageSize" runat="server" /></p>
</form>
</body>
</html>
