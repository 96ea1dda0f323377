<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.api" %>
