<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.ExamPlan.GetExamTable" %>
