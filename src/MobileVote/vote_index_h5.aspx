<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVOTE.MobileVote.vote_index_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>业主之家</title></head>
<body>
<form id="main" runat="server">
<%= shome %>
<asp:Literal ID="ltlHome1" runat="server" />
<h3><asp:Label ID="lblTitle" runat="server" /></h3>
<p><asp:Label ID="lblOwner" runat="server" /></p>
<table id="tabAdv" runat="server"><tr><td><asp:Image ID="Image1" runat="server" AlternateText="" /><asp:Image ID="imgAdv" runat="server" Visible="false" /></td></tr></table>
<ul><%= menus %></ul>
<table id="tabMsg" runat="server" visible="false"><tr><td>管理员提示：请及时审核与发布信息。</td></tr></table>
<table id="Table1" runat="server"><tr><td>
<asp:Label ID="lblBuilding" runat="server" Visible="false" /><asp:Label ID="lblBuildingCode" runat="server" Visible="false" />
<asp:Label ID="lblTipCode" runat="server" /><asp:Label ID="lblSubBranchCode" runat="server" />
<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></td></tr></table>
<asp:Literal ID="ltlHome2" runat="server" />
<%-- 菜单:各节点Value为权限代码,页面按业主权限(AboutVote.Get_UserPower及本页)比对 --%>
<asp:TreeView ID="ListTreeView" runat="server" Visible="false">
  <Nodes>
    <asp:TreeNode Value="0101" Text="最新信息" NavigateUrl="vote_bulletin_h5.aspx?class=0101" />
    <asp:TreeNode Value="0102" Text="通知公告" NavigateUrl="vote_bulletin_h5.aspx?class=0102" />
    <asp:TreeNode Value="0103" Text="业委会文件" NavigateUrl="vote_bulletin_h5.aspx?class=0103" />
    <asp:TreeNode Value="0104" Text="问卷调查" NavigateUrl="questionnaire_h5.aspx" />
    <asp:TreeNode Value="0110" Text="发布文件" NavigateUrl="doc_upload_h5.aspx" />
    <asp:TreeNode Value="0199" Text="发布PDF文件" NavigateUrl="doc_upload_pdf_h5.aspx" />
    <asp:TreeNode Value="0205" Text="测评审核" NavigateUrl="cp_audit_h5.aspx" />
    <asp:TreeNode Value="0210" Text="巡查登记" NavigateUrl="cp_list_new_h5.aspx" />
    <asp:TreeNode Value="0220" Text="测评汇总" NavigateUrl="cp_summary_h5.aspx" />
    <asp:TreeNode Value="0225" Text="测评查询" NavigateUrl="cp_query_h5.aspx" />
    <asp:TreeNode Value="0230" Text="整改查询" NavigateUrl="cp_result_query_h5.aspx" />
    <asp:TreeNode Value="0990" Text="业主查询" NavigateUrl="vote_owner_h5.aspx" />
    <asp:TreeNode Value="0310" Text="我要报修" NavigateUrl="repair_applicate_h5.aspx" />
    <asp:TreeNode Value="0320" Text="报修进度" NavigateUrl="repair_request_h5.aspx" />
    <asp:TreeNode Value="0330" Text="巡查拍照发布" NavigateUrl="doc_upload_pic_h5.aspx" />
    <asp:TreeNode Value="0410" Text="水费缴纳" NavigateUrl="waterrent_pay_h5.aspx" />
    <asp:TreeNode Value="0420" Text="我的车辆" NavigateUrl="carfeelist_carnumber_h5.aspx" />
    <asp:TreeNode Value="0430" Text="物业费查询" NavigateUrl="propertyfeelist_query_h5.aspx" />
    <asp:TreeNode Value="0440" Text="水费查询" NavigateUrl="waterrent_query_h5.aspx" />
    <asp:TreeNode Value="0450" Text="停车费查询" NavigateUrl="carfeelist_query_h5.aspx" />
    <asp:TreeNode Value="0460" Text="车辆查询" NavigateUrl="vote_parkfee_query_h5.aspx" />
  </Nodes>
</asp:TreeView>
</form>
</body>
</html>
