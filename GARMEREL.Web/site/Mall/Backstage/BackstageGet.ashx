<%@ WebHandler Language="C#" Class="GARMEREL.Web.Mall.Backstage.BackstageGet" %>
