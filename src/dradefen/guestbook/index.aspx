<%@ Page Language="c#" Codebehind="index.aspx.cs" AutoEventWireup="false" Inherits="dradefen.guestbook.index" %>
<%@ Register TagPrefix="gb" TagName="header" Src="~/gb/ascx/HeaderControl.ascx" %>
<%@ Register TagPrefix="gb" TagName="bottom" Src="~/gb/ascx/bottom.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title><%=titleinfo%></title></head>
<body>
<form id="Form1" method="post" runat="server">
<gb:header runat="server" />
<h2><%=titleinfo%></h2>
<p>共有留言 <asp:Label id="lbLynum" runat="server" /> 条
  <asp:LinkButton id="LinkButton1" runat="server">写留言</asp:LinkButton>
  <asp:LinkButton id="lbLogout" runat="server">退出登录</asp:LinkButton></p>
<asp:Repeater id="Repeater" runat="server">
<ItemTemplate>
<table border="1" cellpadding="4" style="width:100%;border-collapse:collapse;margin-bottom:8px">
<tr><td rowspan="2" style="width:90px;text-align:center">
  <img src='<%# DataBinder.Eval(Container.DataItem,"Gpic") %>' alt="" /><br />
  <asp:Label id="lbGname" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"Gname") %>' /></td>
<td>发表于 <asp:Label id="lbTime" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"Gtime") %>' />
  来自 <asp:Label id="IpLabel" runat="server" Text='<%# DataBinder.Eval(Container.DataItem,"Gip") %>' />
  QQ: <%# DataBinder.Eval(Container.DataItem,"Gqq") %>
  邮箱: <a href='mailto:<%# DataBinder.Eval(Container.DataItem,"Gmail") %>'><%# DataBinder.Eval(Container.DataItem,"Gmail") %></a>
  主页: <a href='<%# DataBinder.Eval(Container.DataItem,"Gweb") %>'><%# DataBinder.Eval(Container.DataItem,"Gweb") %></a>
  <asp:ImageButton id="imgbtDel" runat="server" AlternateText="删除" OnCommand="Del_Click" CommandArgument='<%# DataBinder.Eval(Container.DataItem,"Gid") %>' />
  <asp:ImageButton id="ReplyImageButton" runat="server" AlternateText="回复" OnCommand="Hf_Click" CommandArgument='<%# DataBinder.Eval(Container.DataItem,"Gid") %>' /></td></tr>
<tr><td><%# DataBinder.Eval(Container.DataItem,"Gcontent") %></td></tr>
</table>
</ItemTemplate>
</asp:Repeater>
<p>第 <asp:Label id="CurrentPageLabel" runat="server" /> 页 / 共 <asp:Label id="lbAllpgnum" runat="server" /> 页
  <asp:LinkButton id="linkbtPri" runat="server">上一页</asp:LinkButton>
  <asp:LinkButton id="linkbtNext" runat="server">下一页</asp:LinkButton>
  <asp:DropDownList id="DropDownList" runat="server" AutoPostBack="true" /></p>
<gb:bottom runat="server" />
</form>
</body>
</html>
