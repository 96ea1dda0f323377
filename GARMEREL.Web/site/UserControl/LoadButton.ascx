<%@ Control Language="C#" AutoEventWireup="true" Inherits="GARMEREL.Web.UserControl.LoadButton" %>
<%=ButtonHtml %>
