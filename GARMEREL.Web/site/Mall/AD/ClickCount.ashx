<%@ WebHandler Language="C#" Class="GARMEREL.Web.Mall.AD.ClickCount" %>
