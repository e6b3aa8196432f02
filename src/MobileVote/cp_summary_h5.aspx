<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.cp_summary_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>测评汇总</title></head>
<body>
<form id="form1" runat="server">
<p>姓名：<asp:Label ID="txtName" runat="server" /> 户号：<asp:Label ID="txtUnitNo" runat="server" />
<asp:Label ID="lblOwnerId" runat="server" Visible="false" /><asp:Label ID="lblManager" runat="server" Visible="false" /><asp:Label ID="lblMobile" runat="server" Visible="false" /></p>
<p>小区：<asp:Label ID="lblBuilding" runat="server" />（<asp:Label ID="lblBuildingCode" runat="server" />）
<asp:Label ID="lblDate" runat="server" Text="日期：" /><asp:Label ID="txtCheckDate" runat="server" /></p>
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:TemplateColumn HeaderText="标题"><ItemTemplate><a href='cp_query_h5.aspx?title=<%# HttpUtility.UrlEncode(Eval("tAuditTitle").ToString()) %>'><%# HttpUtility.HtmlEncode(Eval("tAuditTitle").ToString()) %></a></ItemTemplate></asp:TemplateColumn>
<asp:BoundColumn HeaderText="发布日期" DataField="dAuditDate" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn HeaderText="问题数" DataField="nCount" />
<asp:BoundColumn HeaderText="扣分" DataField="nScore" />
<asp:BoundColumn HeaderText="得分" DataField="nTotal" />
</Columns>
</asp:DataGrid>
<p><asp:Label ID="lblCurrentIndex" runat="server" /> <asp:Label ID="lblPageCount" runat="server" /> <asp:Label ID="lblPageSize" runat="server" /></p>
<p><asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
</form>
</body>
</html>
