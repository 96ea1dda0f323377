<%@ WebHandler Language="C#" Class="GARMEREL.Web.Mall.Evaluation" %>
