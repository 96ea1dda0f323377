<%@ WebHandler Language="C#" Class="GARMEREL.Web.WebService.APP.Exam" %>
