<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.ExamImportWord.ExamImportWordSave" %>
