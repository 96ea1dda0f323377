<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.DataStatistics.ExportExcel" %>
