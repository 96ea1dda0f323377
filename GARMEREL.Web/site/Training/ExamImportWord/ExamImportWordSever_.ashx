<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.ExamImportWord.ExamImportWordSever_" %>
