<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.QuesNaire.GetUserQuestionnaire" %>
