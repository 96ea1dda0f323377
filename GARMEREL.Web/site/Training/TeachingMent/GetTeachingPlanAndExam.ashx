<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.TeachingMent.GetTeachingPlanAndExam" %>
