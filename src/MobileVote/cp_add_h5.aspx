<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.cp_add_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>问题登记</title></head>
<body>
<form id="Form2" runat="server">
<p>巡查员：<asp:Label ID="lblCheckOper" runat="server" /> 户号：<asp:Label ID="lblUnitNo" runat="server" /> 日期：<asp:Label ID="lblCheckDate" runat="server" /></p>
<p>小区：<asp:Label ID="lblBuilding" runat="server" />（<asp:Label ID="lblBuildingCode" runat="server" />）</p>
<p><asp:Label ID="lblItem" runat="server" Text="项目" /> <asp:DropDownList ID="ddlItem" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlItem_SelectedIndexChanged" /></p>
<p><a name="lblOption"></a><asp:Label ID="lblOption" runat="server" Text="问题" /> <asp:DropDownList ID="ddlOption" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlOption_SelectedIndexChanged" /></p>
<p><asp:TextBox ID="txtOption" runat="server" Visible="false" OnTextChanged="txtOption_TextChanged" /></p>
<p>扣分：<asp:Label ID="lblScore" runat="server" /> 需拍照：<asp:Label ID="lblNeedPic" runat="server" /> 标准：<asp:Label ID="lblStandardCode" runat="server" /> <asp:Label ID="lblMarketType" runat="server" /></p>
<asp:Panel ID="Panel2" runat="server"><p>未登记的照片</p><asp:Literal ID="ltlPic" runat="server" /><asp:Label ID="lblPicList" runat="server" Visible="false" /></asp:Panel>
<p><asp:Label ID="lblMsg" runat="server" /></p>
<p><asp:Button ID="btnOK" runat="server" Text="保存" OnClick="btnOK_Click" /> <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" />
<asp:Button ID="btnReturn2" runat="server" Text="返回" OnClick="btnReturn_Click" Visible="false" /></p>
</form>
</body>
</html>
