<%@ Control Language="C#" AutoEventWireup="false" Inherits="WebVote.WebData.sitecounter" %>
