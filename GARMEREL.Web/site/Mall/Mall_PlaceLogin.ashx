<%@ WebHandler Language="C#" Class="GARMEREL.Web.Mall.Mall_PlaceLogin" %>
