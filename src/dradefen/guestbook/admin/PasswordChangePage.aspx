<%@ Page Language="c#" Codebehind="PasswordChangePage.aspx.cs" AutoEventWireup="false" Inherits="dradefen.guestbook.admin.PasswordChangePage" %>
<%@ Register TagPrefix="gb" TagName="bottom" Src="~/gb/ascx/bottom.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>修改密码</title></head>
<body>
<form id="Form1" method="post" runat="server">
<p>版主 <asp:Label id="lbName" runat="server" /> 修改密码</p>
<table>
<tr><td>旧密码:</td><td><asp:TextBox id="tbOld" runat="server" TextMode="Password" />
  <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="tbOld" ErrorMessage="请输入旧密码" /></td></tr>
<tr><td>新密码:</td><td><asp:TextBox id="tbNew" runat="server" TextMode="Password" />
  <asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="tbNew" ErrorMessage="请输入新密码" /></td></tr>
<tr><td></td><td><asp:Button id="btChange" runat="server" Text="修改" /> <a href="temp.aspx">返回</a></td></tr>
</table>
<gb:bottom runat="server" />
</form>
</body>
</html>
