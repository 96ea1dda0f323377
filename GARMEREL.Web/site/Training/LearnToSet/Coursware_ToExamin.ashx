<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.LearnToSet.Coursware_ToExamin" %>
