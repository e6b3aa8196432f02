<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.cp_result_query_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>整改查询</title></head>
<body>
<form id="form1" runat="server">
<p><asp:Label ID="lblTitle" runat="server" Text="整改查询" /> <asp:Label ID="lblUserName" runat="server" /></p>
<table id="tabDsp" runat="server">
<tr><td>日期类型</td><td><asp:RadioButtonList ID="rblDate" runat="server" RepeatDirection="Horizontal"><asp:ListItem Selected="True">发布日期</asp:ListItem><asp:ListItem>整改日期</asp:ListItem></asp:RadioButtonList></td></tr>
<tr><td><asp:Label ID="lblDateS" runat="server" Text="开始" /></td><td><asp:TextBox ID="txtCheckDateS" runat="server" /> <asp:Button ID="btnSelectS" runat="server" Text="选择" OnClick="btnSelectS_Click" />
<asp:Calendar ID="calCheckDateS" runat="server" Visible="false" OnSelectionChanged="calCheckDateS_SelectionChanged" /></td></tr>
<tr><td><asp:Label ID="lblDateE" runat="server" Text="结束" /></td><td><asp:TextBox ID="txtCheckDateE" runat="server" /> <asp:Button ID="btnSelectE" runat="server" Text="选择" OnClick="btnSelectE_Click" />
<asp:Calendar ID="calCheckDateE" runat="server" Visible="false" OnSelectionChanged="calCheckDateE_SelectionChanged" /></td></tr>
<tr><td>状态</td><td><asp:RadioButtonList ID="rblProcessed" runat="server" RepeatDirection="Horizontal"><asp:ListItem Selected="True">待整改</asp:ListItem><asp:ListItem>待审核</asp:ListItem><asp:ListItem>整改完成</asp:ListItem></asp:RadioButtonList></td></tr>
</table>
<p><asp:Button ID="btnQuery" runat="server" Text="查询" OnClick="btnQuery_Click" /> <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:HyperLinkColumn HeaderText="序号" DataTextField="iId" DataNavigateUrlField="iId" DataNavigateUrlFormatString="cp_result_add_h5.aspx?id={0}" />
<asp:BoundColumn HeaderText="日期" DataField="dCheckDate" DataFormatString="{0:yyyy-MM-dd}" />
<asp:BoundColumn HeaderText="项目" DataField="tItemName" />
<asp:BoundColumn HeaderText="问题" DataField="tOptionName" />
<asp:BoundColumn HeaderText="扣分" DataField="nScore" />
<asp:BoundColumn HeaderText="整改日期" DataField="dResultDate" DataFormatString="{0:yyyy-MM-dd}" />
</Columns>
</asp:DataGrid>
<p><asp:Button ID="btnReturn2" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
</form>
</body>
</html>
