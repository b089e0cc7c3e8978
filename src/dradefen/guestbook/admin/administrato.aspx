<%@ Page Language="c#" Codebehind="administrato.cs" AutoEventWireup="false" Inherits="dradefen.guestbook.admin.administrato" ValidateRequest="false" %>
<%@ Register TagPrefix="gb" TagName="bottom" Src="~/gb/ascx/bottom.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>管理员</title>
<script type="text/javascript">
function checknulla() { if (document.getElementById('tbNewpass').value == '') { alert('新密码不能为空!'); return false; } return true; }
function checknullb() { if (document.getElementById('tbBname').value == '') { alert('没有输入版主用户名!'); return false; } return true; }
</script></head>
<body>
<form id="Form1" method="post" runat="server">
<p>管理员 <asp:Label id="lbName" runat="server" />
  <a href="../index.aspx">管理留言</a> <a href="logout.aspx">退出登录</a></p>
<h3>留言板设置</h3>
<table>
<tr><td>留言板名称:</td><td><asp:TextBox id="tbLyname" runat="server" /></td></tr>
<tr><td>备案号:</td><td><asp:TextBox id="IcpBox" runat="server" /></td></tr>
<tr><td>计数器代码:</td><td><asp:TextBox id="tbScript" runat="server" TextMode="MultiLine" Rows="3" Columns="50" /></td></tr>
<tr><td></td><td><asp:Button id="btInfo" runat="server" Text="更新设置" /></td></tr>
</table>
<h3>用户</h3>
<asp:DataGrid id="DataGrid" runat="server" AutoGenerateColumns="false" AllowPaging="true" PageSize="5" PagerStyle-Mode="NumericPages" CellPadding="4">
<Columns>
  <asp:BoundColumn DataField="Aname" HeaderText="用户名" />
  <asp:BoundColumn DataField="Atype" HeaderText="类型" />
  <asp:ButtonColumn CommandName="Delete" Text="删除" />
</Columns>
</asp:DataGrid>
<h3>添加用户</h3>
<p>用户名 <asp:TextBox id="tbAname" runat="server" /> 密码 <asp:TextBox id="tbApass" runat="server" TextMode="Password" />
  <asp:RadioButton id="ModeratorRadio" runat="server" GroupName="Atype" Text="版主" Checked="true" />
  <asp:RadioButton id="rbtAdmin" runat="server" GroupName="Atype" Text="管理员" />
  <asp:Button id="btAdd" runat="server" Text="添加" /></p>
<h3>修改我的密码</h3>
<p>新密码 <asp:TextBox id="tbNewpass" runat="server" TextMode="Password" /> <asp:Button id="btCgpass" runat="server" Text="修改" /></p>
<h3>提升版主为管理员</h3>
<p>版主用户名 <asp:TextBox id="tbBname" runat="server" /> <asp:Button id="PromoteButton" runat="server" Text="提升" /></p>
<gb:bottom runat="server" />
</form>
</body>
</html>
