<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.ResourceLibrary.ResourceLibrary_Get" %>
