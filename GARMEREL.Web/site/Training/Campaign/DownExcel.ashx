<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.Campaign.DownExcel" %>
