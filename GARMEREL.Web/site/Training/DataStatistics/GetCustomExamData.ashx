<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.DataStatistics.GetCustomExamData" %>
