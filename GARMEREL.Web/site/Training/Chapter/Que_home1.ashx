<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.Chapter.Que_home1" %>
