<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.WebVote.vote_doclist_add" %>
<html>
<head><meta charset="utf-8" /><title>文件--新增</title></head>
<body>
<form id="Form1" runat="server" enctype="multipart/form-data">
<h3>业委会信息管理系统--文件新增</h3>
<table id="TABLE1" runat="server">
<tr><td><asp:Label ID="lblBuilding" runat="server" Text="小区" /></td><td><asp:TextBox ID="txtBuilding" runat="server" ReadOnly="true" /><asp:TextBox ID="txtBuildingCode" runat="server" ReadOnly="true" Visible="false" /></td></tr>
<tr><td><asp:Label ID="lblClass" runat="server" Text="类别" /></td><td><asp:DropDownList ID="ddlClass" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblDisp" runat="server" Text="显示" /></td><td><asp:DropDownList ID="ddlDisp" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="2">否</asp:ListItem></asp:DropDownList></td></tr>
<tr><td><asp:Label ID="lblVote" runat="server" Text="投票" /></td><td><asp:DropDownList ID="ddlVote" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlVote_SelectedIndexChanged"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="2" Selected="true">否</asp:ListItem></asp:DropDownList></td></tr>
<tr><td><asp:Label ID="lblManager" runat="server" Text="仅管理人员" /></td><td><asp:DropDownList ID="ddlManager" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="2" Selected="true">否</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>上传文件</td><td><asp:FileUpload ID="fileUpload" runat="server" /><asp:Button ID="btnUpload" runat="server" Text="上传" OnClick="btnUpload_Click" /><asp:Literal ID="literal" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblFileName" runat="server" Text="文件名" /></td><td><asp:TextBox ID="txtFileName" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblFilePath" runat="server" Text="文件路径" /></td><td><asp:TextBox ID="txtFilePath" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblCurrentDate" runat="server" Text="当前日期" /></td><td><asp:TextBox ID="txtCurrentDate" runat="server" ReadOnly="true" /></td></tr>
<tr><td><asp:Label ID="lblIssueDate" runat="server" Text="发布日期" /></td><td><asp:TextBox ID="txtIssueDate" runat="server" />
<asp:Button ID="btnIssueDateSelect" runat="server" Text="选择" OnClick="btnIssueDateSelect_Click" />
<asp:Calendar ID="calIssueDate" runat="server" Visible="false" OnSelectionChanged="calIssueDate_SelectionChanged" /></td></tr>
<tr><td><asp:Label ID="lblDeadLine" runat="server" Text="截止日期" /></td><td><asp:TextBox ID="txtDeadLine" runat="server" />
<asp:Button ID="btnDeadLineSelect" runat="server" Text="选择" Visible="false" OnClick="btnDeadLineSelect_Click" />
<asp:Calendar ID="calDeadLine" runat="server" Visible="false" OnSelectionChanged="calDeadLine_SelectionChanged" /></td></tr>
</table>
<table id="TABLE2" runat="server"><tr><td><asp:Button ID="btnOK" runat="server" Text="保存" OnClick="btnOK_Click" />
<asp:Label ID="Label6" runat="server" ForeColor="Red" />
<asp:HyperLink ID="HyperLink2" runat="server" NavigateUrl="vote_doclist.aspx">返回文件列表</asp:HyperLink>
<asp:HyperLink ID="HyperLink1" runat="server" NavigateUrl="index.aspx">首页</asp:HyperLink></td></tr></table>
</form>
</body>
</html>
