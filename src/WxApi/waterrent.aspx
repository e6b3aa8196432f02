<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.WxApi.waterrent" %>
