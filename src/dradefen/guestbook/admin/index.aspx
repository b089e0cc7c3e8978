<%@ Page Language="c#" Codebehind="index.aspx.cs" AutoEventWireup="false" Inherits="dradefen.guestbook.admin.index" %>
<%@ Register TagPrefix="gb" TagName="bottom" Src="~/gb/ascx/bottom.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>管理登录</title></head>
<body>
<form id="Form1" method="post" runat="server">
<table>
<tr><td>用户名:</td><td><asp:TextBox id="tbName" runat="server" />
  <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="tbName" ErrorMessage="请输入用户名" /></td></tr>
<tr><td>密码:</td><td><asp:TextBox id="tbPass" runat="server" TextMode="Password" />
  <asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="tbPass" ErrorMessage="请输入密码" /></td></tr>
<tr><td></td><td><asp:Button id="btLogin" runat="server" Text="登录" />
  <asp:Button id="btCancel" runat="server" Text="取消" CausesValidation="false" /></td></tr>
</table>
<gb:bottom runat="server" />
</form>
</body>
</html>
