<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.Exam.CreateExam" %>
