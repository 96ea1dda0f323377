<%@ WebHandler Language="C#" Class="GARMEREL.Web.APPH5.API.Home" %>
