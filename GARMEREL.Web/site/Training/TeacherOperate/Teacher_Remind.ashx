<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.TeacherOperate.Teacher_Remind" %>
