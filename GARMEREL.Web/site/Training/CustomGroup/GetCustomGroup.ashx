<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.CustomGroup.GetCustomGroup" %>
