<%@ Page Language="c#" Codebehind="write.aspx.cs" AutoEventWireup="false" Inherits="dradefen.guestbook.write" ValidateRequest="false" %>
<%@ Register TagPrefix="gb" TagName="header" Src="~/gb/ascx/HeaderControl.ascx" %>
<%@ Register TagPrefix="gb" TagName="bottom" Src="~/gb/ascx/bottom.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>写留言</title></head>
<body>
<form id="Form1" method="post" runat="server">
<gb:header runat="server" />
<table>
<tr><td>名字:</td><td><asp:TextBox id="tbName" runat="server" />
  <asp:RequiredFieldValidator id="RequiredFieldValidator1" runat="server" ControlToValidate="tbName" ErrorMessage="请填写名字" /></td></tr>
<tr><td>QQ:</td><td><asp:TextBox id="tbQQ" runat="server" />
  <asp:RegularExpressionValidator id="RegularExpressionValidator1" runat="server" ControlToValidate="tbQQ" ValidationExpression="\d{5,12}" ErrorMessage="QQ号码格式不对" /></td></tr>
<tr><td>邮箱:</td><td><asp:TextBox id="tbMail" runat="server" />
  <asp:RegularExpressionValidator id="RegularExpressionValidator2" runat="server" ControlToValidate="tbMail" ValidationExpression="\w+([-+.']\w+)*@\w+([-.]\w+)*\.\w+([-.]\w+)*" ErrorMessage="邮箱格式不对" /></td></tr>
<tr><td>主页:</td><td><asp:TextBox id="tbWeb" runat="server" />
  <asp:RegularExpressionValidator id="RegularExpressionValidator3" runat="server" ControlToValidate="tbWeb" ValidationExpression="http(s)?://([\w-]+\.)+[\w-]+(/[\w- ./?%&amp;=]*)?" ErrorMessage="主页格式不对" /></td></tr>
<tr><td>头像:</td><td><asp:DropDownList id="ddlTx" runat="server" AutoPostBack="true" /> <img id="imageFace" runat="server" alt="" /></td></tr>
<tr><td>内容:</td><td><asp:TextBox id="tbContent" runat="server" TextMode="MultiLine" Rows="8" Columns="50" />
  <asp:RequiredFieldValidator id="RequiredFieldValidator2" runat="server" ControlToValidate="tbContent" ErrorMessage="请填写内容" /></td></tr>
<tr><td></td><td><asp:Button id="btOk" runat="server" Text="提交" />
  <asp:LinkButton id="LinkButton1" runat="server" CausesValidation="false">查看留言</asp:LinkButton></td></tr>
</table>
<gb:bottom runat="server" />
</form>
</body>
</html>
