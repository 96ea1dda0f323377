<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.QuesNaire.DeleteQueNai" %>
