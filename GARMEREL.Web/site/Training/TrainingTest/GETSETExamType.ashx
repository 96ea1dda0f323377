<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.TrainingTest.GETSETExamType" %>
