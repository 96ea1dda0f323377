<%@ WebHandler Language="C#" Class="GARMEREL.Web.Live.FileHandler" %>
