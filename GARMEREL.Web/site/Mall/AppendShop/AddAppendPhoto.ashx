<%@ WebHandler Language="C#" Class="GARMEREL.Web.Mall.AppendShop.AddAppendPhoto" %>
