<%@ WebHandler Language="C#" Class="GARMEREL.Web.Mall.AppendShop.GetAppendShop" %>
