<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.Tool.GetStudentResult" %>
