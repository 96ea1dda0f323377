<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.TrainingTest.SaveQuestionByEdit" %>
