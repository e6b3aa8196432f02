<%@ Page Language="C#" AutoEventWireup="true" %>
<%@ Import Namespace="System.Data" %>
<script runat="server">
    // The owners' sign-in on the phone: mobile and password as the committee site's login takes them (AboutVote.Owner_Detail).
    protected void btnLogin_Click(object sender, EventArgs e)
    {
        string sCode = Request.QueryString["code"] ?? "";
        DataSet ds = new WebClassOne.AboutVote().Owner_Detail("tUser", txtMobile.Text.Trim(), txtPassword.Text.Trim());
        if (ds.Tables["tUser"].Rows.Count == 0) { lblMsg.Text = "登录失败：手机号或密码不对"; return; }
        string sOwnerId = ds.Tables["tUser"].Rows[0]["iId"].ToString();
        Session["OwnerId"] = sOwnerId;
        HttpCookie cook = new HttpCookie("VoteOwnerCook");
        cook["Ownerid"] = sOwnerId;
        cook.Expires = DateTime.Now.AddDays(1);
        Response.Cookies.Add(cook);
        Response.Redirect("vote_main_h5.aspx?code=" + sCode);
    }
</script>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>业主登录</title></head>
<body>
<form id="form1" runat="server">
<p>手机号：<asp:TextBox ID="txtMobile" runat="server" /></p>
<p>密码：<asp:TextBox ID="txtPassword" runat="server" TextMode="Password" /></p>
<p><asp:Button ID="btnLogin" runat="server" Text="登录" OnClick="btnLogin_Click" /> <asp:Label ID="lblMsg" runat="server" /></p>
</form>
</body>
</html>
