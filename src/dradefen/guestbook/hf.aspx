<%@ Page Language="c#" Codebehind="ReplyPage.aspx.cs" AutoEventWireup="false" Inherits="dradefen.guestbook.ReplyPage" ValidateRequest="false" %>
<%@ Register TagPrefix="gb" TagName="bottom" Src="~/gb/ascx/bottom.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>回复留言</title></head>
<body>
<form id="Form1" method="post" runat="server">
<p>回复内容:</p>
<asp:TextBox id="tbContent" runat="server" TextMode="MultiLine" Rows="8" Columns="50" />
<asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="tbContent" ErrorMessage="请填写回复内容" />
<p><asp:Button id="OkButton" runat="server" Text="回复" /> <a href="index.aspx">返回</a></p>
<gb:bottom runat="server" />
</form>
</body>
</html>
