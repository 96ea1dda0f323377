<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.Exam.ReplyQuesion" %>
