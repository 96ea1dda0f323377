<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.Exam.GetExamImport_List" %>
