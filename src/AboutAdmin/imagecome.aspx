<%@ Page Language="C#" AutoEventWireup="true" Inherits="WebVote.AboutAdmin.imagecome" %>
