<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.repair_applicate_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>代业主报修</title></head>
<body>
<form id="Form2" runat="server">
<table id="tabQuery" runat="server">
<tr><td>小区：<asp:Label ID="lblBuilding" runat="server" />（<asp:Label ID="lblBuildingCode" runat="server" />）</td></tr>
<tr><td><asp:Label ID="lblUnitNo" runat="server" Text="栋室号：" /><asp:TextBox ID="txtUnitNoQ" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblName" runat="server" Text="姓名：" /><asp:TextBox ID="txtNameQ" runat="server" /></td></tr>
<tr><td><asp:Button ID="btnQuery" runat="server" Text="查找业主" OnClick="btnQuery_Click" /> <asp:Button ID="btnReturn2" runat="server" Text="返回" OnClick="btnReturn_Click" /></td></tr>
</table>
<asp:RadioButtonList ID="rblOwner" runat="server" AutoPostBack="true" OnSelectedIndexChanged="rblOwner_SelectedIndexChanged" />
<table id="tabApplicate" runat="server" visible="false">
<tr><td>业主：<asp:Label ID="txtName" runat="server" /> 栋室号：<asp:Label ID="txtUnitNo" runat="server" /> 电话：<asp:Label ID="lblMobile" runat="server" />
<asp:Label ID="lblOwnerId" runat="server" Visible="false" /><asp:Label ID="lblManager" runat="server" Visible="false" /></td></tr>
<tr><td><asp:Label ID="lblContent" runat="server" Text="维修内容：" /><br /><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="4" /></td></tr>
<tr><td><asp:Button ID="btnOK" runat="server" Text="提交报修" OnClick="btnOK_Click" /> <asp:Label ID="lblMsg" runat="server" /></td></tr>
</table>
<table id="tabEdit" runat="server">
<tr><td><asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></td></tr>
</table>
<p>未完成的报修：</p>
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:HyperLinkColumn HeaderText="内容" DataTextField="tContent" DataNavigateUrlField="iId" DataNavigateUrlFormatString="repair_detail_h5.aspx?repairrequestid={0}" />
<asp:BoundColumn HeaderText="栋室号" DataField="tUnitNo" />
<asp:BoundColumn HeaderText="报修人" DataField="tCreateOper" />
<asp:BoundColumn HeaderText="日期" DataField="dCreateDate" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
</Columns>
</asp:DataGrid>
<asp:DataGrid ID="DataGrid1" runat="server" />
</form>
</body>
</html>
