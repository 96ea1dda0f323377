<%@ WebHandler Language="C#" Class="GARMEREL.Web.APP.task" %>
