<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.plan.GetExamPlan" %>
