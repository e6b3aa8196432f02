<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.AboutAdmin.mainboard" %>
<html>
<head><meta charset="utf-8" /><title>后台管理</title></head>
<frameset cols="200,*">
  <frame src="menu.aspx" name="menu" />
  <frame src="main.aspx" name="main" />
</frameset>
</html>
