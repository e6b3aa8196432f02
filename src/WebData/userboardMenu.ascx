<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebVote.WebData.userboardMenu" %>
<table id="TABLE3" runat="server">
  <tr><td><asp:Label ID="lblTitle" runat="server" Text="业委会信息管理" /> <asp:Label ID="lblNote" runat="server" /></td></tr>
  <tr><td><asp:HyperLink ID="hlkOwnerSum" runat="server" NavigateUrl="~/WebVote/vote_ownerlist.aspx">业主查询</asp:HyperLink></td></tr>
  <tr><td><asp:HyperLink ID="hlkOwnerList" runat="server" NavigateUrl="~/WebVote/vote_ownerlist_add.aspx">业主添加</asp:HyperLink></td></tr>
  <tr><td><asp:HyperLink ID="hlkDocList" runat="server" NavigateUrl="~/WebVote/vote_doclist.aspx">文档管理</asp:HyperLink></td></tr>
  <tr><td><asp:HyperLink ID="hlkUnitNoList" runat="server" NavigateUrl="~/WebVote/vote_unitnolist.aspx">栋室号管理</asp:HyperLink></td></tr>
  <tr><td><asp:HyperLink ID="hlkBuildingNoList" runat="server" NavigateUrl="~/WebVote/vote_code_set.aspx?code=1">楼号代码</asp:HyperLink></td></tr>
  <tr><td><asp:HyperLink ID="hlkRoomNoList" runat="server" NavigateUrl="~/WebVote/vote_code_set.aspx?code=6">室号代码</asp:HyperLink></td></tr>
  <tr><td><asp:Button ID="btnDisp" runat="server" Text="后台管理" OnClick="btnDisp_Click" /></td></tr>
</table>
