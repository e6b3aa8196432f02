<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.WebVote.logout" %>
<html><head><meta charset="utf-8" /><title>退出</title></head><body><form id="Form1" runat="server"></form></body></html>
