<%@ Control Language="C#" AutoEventWireup="true" Inherits="WebVote.AboutAdminData.menu" %>
<asp:Repeater ID="parent" runat="server">
  <ItemTemplate>
    <p><b><%# Eval("ChannelName") %></b></p>
    <asp:Repeater ID="child" runat="server" DataSource='<%# getChildDataSource(Eval("ChannelId").ToString()) %>'>
      <ItemTemplate><p>&nbsp;&nbsp;<a href='<%# Eval("ChannelUrl") %>'><%# Eval("ChannelName") %></a></p></ItemTemplate>
    </asp:Repeater>
  </ItemTemplate>
</asp:Repeater>
