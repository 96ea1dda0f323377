<%@ WebHandler Language="C#" Class="GARMEREL.Web.Mall.GetLogin" %>
