<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.TeacherOperate.GetTeacherPlanAndExam" %>
