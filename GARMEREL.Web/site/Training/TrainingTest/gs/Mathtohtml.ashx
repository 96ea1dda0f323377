<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.TrainingTest.gs.Mathtohtml" %>
