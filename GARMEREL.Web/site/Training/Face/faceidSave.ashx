<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.Face.faceidSave" %>
