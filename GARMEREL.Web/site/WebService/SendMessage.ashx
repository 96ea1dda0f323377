<%@ WebHandler Language="C#" Class="GARMEREL.Web.WebService.SendMessage" %>
