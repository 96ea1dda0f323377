<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.Exam.ExamPlanList_Get" %>
