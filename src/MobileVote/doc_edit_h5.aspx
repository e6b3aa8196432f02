<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.MobileVote.doc_edit_h5" %>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>文档编辑</title></head>
<body>
<form id="form1" runat="server">
<table>
<tr><td>小区</td><td><asp:TextBox ID="txtBuilding" runat="server" ReadOnly="true" /></td></tr>
<tr><td>序号</td><td><asp:Label ID="lblDocId" runat="server" /> 编号 <asp:Label ID="lblNo" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblFileName" runat="server" Text="文件名" /></td><td><asp:TextBox ID="txtFileName" runat="server" /></td></tr>
<tr><td>文件</td><td><asp:Label ID="lblFilePath" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblClass" runat="server" Text="类别" /></td><td><asp:DropDownList ID="ddlClass" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlClass_SelectedIndexChanged" /></td></tr>
<tr><td><asp:Label ID="lblStatus" runat="server" Text="状态" /></td><td><asp:DropDownList ID="ddlStatus" runat="server" /></td></tr>
<tr><td><asp:Label ID="lblIssueDate" runat="server" Text="发布日期" /></td><td><asp:TextBox ID="txtIssueDate" runat="server" />
<asp:Button ID="btnIssueDateSelect" runat="server" Text="选择" OnClick="btnIssueDateSelect_Click" />
<asp:Calendar ID="calIssueDate" runat="server" Visible="false" OnSelectionChanged="calIssueDate_SelectionChanged" /></td></tr>
<tr><td><asp:Label ID="lblDisp" runat="server" Text="显示" /></td><td><asp:DropDownList ID="ddlDisp" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="2">否</asp:ListItem></asp:DropDownList></td></tr>
<tr><td><asp:Label ID="lblVote" runat="server" Text="投票" /></td><td><asp:DropDownList ID="ddlVote" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="2">否</asp:ListItem></asp:DropDownList></td></tr>
<tr><td><asp:Label ID="lblManager" runat="server" Text="仅管理人员" /></td><td><asp:DropDownList ID="ddlManager" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="2">否</asp:ListItem></asp:DropDownList></td></tr>
<tr><td><asp:Label ID="lblWuYe" runat="server" Text="物业" /></td><td><asp:DropDownList ID="ddlWuYe" runat="server"><asp:ListItem Value="1">是</asp:ListItem><asp:ListItem Value="2">否</asp:ListItem></asp:DropDownList></td></tr>
<tr><td>操作员</td><td><asp:Label ID="lblInputOper" runat="server" /> <asp:Label ID="lblInputDate" runat="server" /></td></tr>
</table>
<p><asp:Label ID="lblMsg" runat="server" /></p>
<p><asp:Button ID="btnSave" runat="server" Text="保存" OnClick="btnSave_Click" />
<asp:Button ID="btnDisp" runat="server" Text="查看文档" OnClick="btnDisp_Click" />
<asp:Button ID="btnOK" runat="server" Text="拍照" OnClick="btnOK_Click" />
<asp:Button ID="btnPdfUpload" runat="server" Text="上传PDF附件" OnClick="btnPdfUpload_Click" />
<asp:Button ID="btnReturn" runat="server" Text="返回" OnClick="btnReturn_Click" /></p>
<p>照片</p>
<asp:CheckBoxList ID="lstPic" runat="server" />
<p><asp:Button ID="btnAll" runat="server" Text="全选" OnClick="btnAll_Click" /> <asp:Button ID="btnDelete" runat="server" Text="删除所选照片" OnClick="btnDelete_Click" /></p>
<p>PDF附件</p>
<asp:CheckBoxList ID="lstPdf" runat="server" />
<p><asp:Button ID="btnDeletePdf" runat="server" Text="删除所选附件" OnClick="btnDeletePdf_Click" /></p>
</form>
</body>
</html>
