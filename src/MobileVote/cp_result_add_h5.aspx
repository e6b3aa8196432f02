<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.cp_result_add_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>整改登记</title></head>
<body>
<form id="Form2" runat="server">
<p><asp:Label ID="lblEvalution" runat="server" Text="整改登记" /> <asp:Label ID="lblOptionName" runat="server" /></p>
<p>小区：<asp:Label ID="lblBuilding" runat="server" />（<asp:Label ID="lblBuildingCode" runat="server" />） 户号：<asp:Label ID="lblUnitNo" runat="server" /></p>
<p>巡查员：<asp:Label ID="lblCheckOper" runat="server" /> <asp:Label ID="lblCheckDateT" runat="server" Text="巡查日期：" /><asp:Label ID="lblCheckDate" runat="server" /></p>
<p>问题照片</p>
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false" ShowHeader="false">
<Columns><asp:TemplateColumn><ItemTemplate><img src='<%# Eval("tPicPath") %>' height="108" width="144" /></ItemTemplate></asp:TemplateColumn></Columns>
</asp:DataGrid>
<p><asp:Label ID="lblResult" runat="server" Text="整改结果" /></p>
<p><asp:TextBox ID="txtResult" runat="server" TextMode="MultiLine" OnTextChanged="txtResult_TextChanged" /></p>
<p><asp:Label ID="lblResultOper" runat="server" /> <asp:Label ID="lblResultDate" runat="server" /></p>
<p>整改照片</p>
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false" OnItemDataBound="DataGrid_ItemDataBound" OnDeleteCommand="DataGrid_DeleteCommand" OnSelectedIndexChanged="DataGrid_SelectedIndexChanged">
<Columns>
<asp:BoundColumn HeaderText="序号" DataField="iId" />
<asp:HyperLinkColumn HeaderText="拍照" Text="继续拍照" NavigateUrl="cp_pic_result_h5.aspx" />
<asp:TemplateColumn HeaderText="照片"><ItemTemplate><img src='<%# Eval("tPicPath") %>' height="108" width="144" /></ItemTemplate></asp:TemplateColumn>
<asp:HyperLinkColumn HeaderText="大图" Text="查看" DataNavigateUrlField="tPicPath" />
<asp:TemplateColumn HeaderText="删除"><ItemTemplate><asp:Button ID="btnDel" runat="server" Text="删除" CommandName="Delete" CommandArgument='<%# Eval("iId") %>' /></ItemTemplate></asp:TemplateColumn>
</Columns>
</asp:DataGrid>
<p><asp:Button ID="btnAddPic" runat="server" Text="整改拍照" OnClick="btnAddPic_Click" /> <asp:Button ID="btnAddResult" runat="server" Text="提交整改" OnClick="btnAddResult_Click" />
<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /> <asp:Button ID="btnReturn2" runat="server" Text="返回" OnClick="btnReturn_Click" Visible="false" /></p>
</form>
</body>
</html>
