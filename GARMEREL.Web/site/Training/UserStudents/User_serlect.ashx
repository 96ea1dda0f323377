<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.UserStudents.User_serlect" %>
