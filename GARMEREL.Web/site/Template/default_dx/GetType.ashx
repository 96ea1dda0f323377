<%@ WebHandler Language="C#" Class="GARMEREL.Web.Template.default_dx.GetType" %>
