<%@ Page Language="c#" Codebehind="logout.aspx.cs" AutoEventWireup="false" Inherits="dradefen.guestbook.admin.logout" %>
