<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.Learn.AddLearningModel" %>
