<%@ Page Language="c#" Codebehind="MessagePage.aspx.cs" AutoEventWireup="false" Inherits="dradefen.guestbook.admin.MessagePage" %>
<%@ Register TagPrefix="gb" TagName="bottom" Src="~/gb/ascx/bottom.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>提示</title></head>
<body>
<p><asp:Label id="MessageLabel" runat="server" /></p>
<p><a href="administrato.aspx">返回管理页</a></p>
<gb:bottom runat="server" />
</body>
</html>
