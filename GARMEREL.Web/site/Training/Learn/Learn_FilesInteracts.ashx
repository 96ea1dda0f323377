<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.Learn.Learn_FilesInteracts" %>
