<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.TrainingTest.CheckExamNameIsExists" %>
