<%@ WebHandler Language="C#" Class="GARMEREL.Web.Ajax.Campaign_Del" %>
