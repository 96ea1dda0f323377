<%@ WebHandler Language="C#" Class="GARMEREL.Web.Ajax.GetForm" %>
