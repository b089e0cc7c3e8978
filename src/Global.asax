<%@ Application Codebehind="gb/Global.asax.cs" Inherits="gb.Global" %>
