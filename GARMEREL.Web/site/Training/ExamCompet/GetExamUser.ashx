<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.ExamCompet.GetExamUser" %>
