<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.Exam.LuckDraw_List" %>
