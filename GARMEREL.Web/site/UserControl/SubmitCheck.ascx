<%@ Control Language="C#" AutoEventWireup="true" Inherits="GARMEREL.Web.UserControl.SubmitCheck" %>
<input type="hidden" name="__SubmitToken" value="<%= GetToken() %>" />
