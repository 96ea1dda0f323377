<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.UserStudents.DownExcel" %>
