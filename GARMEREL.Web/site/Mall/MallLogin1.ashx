<%@ WebHandler Language="C#" Class="GARMEREL.Web.Mall.MallLogin1" %>
