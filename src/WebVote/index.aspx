<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.WebVote.index" %>
<%@ Register TagPrefix="uc" TagName="indexhead" Src="~/WebData/indexhead.ascx" %>
<%@ Register TagPrefix="uc" TagName="userboardMenu" Src="~/WebData/userboardMenu.ascx" %>
<%@ Register TagPrefix="uc" TagName="SiteCounter" Src="~/WebData/SiteCounter.ascx" %>
<html>
<head><meta charset="utf-8" /><title>业委会信息管理</title></head>
<body>
<form id="Form1" runat="server">
<uc:indexhead ID="indexhead1" runat="server" />
<uc:userboardMenu ID="userboardMenu2" runat="server" />
<uc:SiteCounter ID="SiteCounter1" runat="server" />
</form>
</body>
</html>
