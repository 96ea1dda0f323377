<%@ WebHandler Language="C#" Class="GARMEREL.Web.Mall.QA.GetQA" %>
