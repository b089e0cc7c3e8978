<%@ Control Language="c#" AutoEventWireup="false" Codebehind="bottom.ascx.cs" Inherits="gb.ascx.bottom" %>
<div style="border-top:1px solid #999;padding:6px;text-align:center"><%=IcpNumber%> <%=countscript%></div>
