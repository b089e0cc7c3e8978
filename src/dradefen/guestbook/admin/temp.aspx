<%@ Page Language="c#" Codebehind="ModeratorPage.cs" AutoEventWireup="false" Inherits="dradefen.guestbook.admin.ModeratorPage" %>
<%@ Register TagPrefix="gb" TagName="bottom" Src="~/gb/ascx/bottom.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>版主管理</title></head>
<body>
<h2>版主管理</h2>
<ul>
  <li><a href="../index.aspx">管理留言(删除、回复)</a></li>
  <li><a href="PasswordChangePage.aspx">修改密码</a></li>
  <li><a href="logout.aspx">退出登录</a></li>
</ul>
<gb:bottom runat="server" />
</body>
</html>
