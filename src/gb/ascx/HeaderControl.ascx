<%@ Control Language="c#" AutoEventWireup="false" Codebehind="HeaderControl.ascx.cs" Inherits="gb.ascx.HeaderControl" %>
<div style="border-bottom:1px solid #999;font-size:20px;padding:6px">留言板 Guestbook</div>
