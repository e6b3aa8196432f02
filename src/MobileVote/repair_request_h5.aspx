<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.repair_request_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>报事报修</title></head>
<body>
<form id="Form2" runat="server">
<h3><asp:Label ID="lblTitle" runat="server" Text="报事报修" /></h3>
<p><asp:Label ID="lblOwner" runat="server" /> <asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
<p>小区：<asp:Label ID="lblBuilding" runat="server" />（<asp:Label ID="lblBuildingCode" runat="server" />）</p>
<p>姓名：<asp:Label ID="txtName" runat="server" /> 栋室号：<asp:Label ID="txtUnitNo" runat="server" /> 电话：<asp:Label ID="lblMobile" runat="server" />
<asp:Label ID="lblOwnerId" runat="server" Visible="false" /><asp:Label ID="lblManager" runat="server" Visible="false" /></p>
<p><asp:Label ID="lblContent" runat="server" Text="维修内容：" /><br /><asp:TextBox ID="txtContent" runat="server" TextMode="MultiLine" Rows="4" /></p>
<p><asp:Button ID="btnOK" runat="server" Text="提交报修" OnClick="btnOK_Click" /> <asp:Label ID="lblMsg" runat="server" /></p>
<p>未完成的报修：</p>
<asp:DataGrid ID="DataGrid" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:HyperLinkColumn HeaderText="内容" DataTextField="tContent" DataNavigateUrlField="iId" DataNavigateUrlFormatString="repair_detail_h5.aspx?repairrequestid={0}" />
<asp:BoundColumn HeaderText="栋室号" DataField="tUnitNo" />
<asp:BoundColumn HeaderText="报修人" DataField="tCreateOper" />
<asp:BoundColumn HeaderText="日期" DataField="dCreateDate" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
</Columns>
</asp:DataGrid>
<p>已完成的报修：</p>
<asp:DataGrid ID="DataGrid1" runat="server" AutoGenerateColumns="false">
<Columns>
<asp:HyperLinkColumn HeaderText="内容" DataTextField="tContent" DataNavigateUrlField="iId" DataNavigateUrlFormatString="repair_detail_h5.aspx?repairrequestid={0}" />
<asp:BoundColumn HeaderText="栋室号" DataField="tUnitNo" />
<asp:BoundColumn HeaderText="报修人" DataField="tCreateOper" />
<asp:BoundColumn HeaderText="日期" DataField="dCreateDate" DataFormatString="{0:yyyy-MM-dd HH:mm}" />
<asp:BoundColumn HeaderText="评价" DataField="tScore" />
</Columns>
</asp:DataGrid>
</form>
</body>
</html>
