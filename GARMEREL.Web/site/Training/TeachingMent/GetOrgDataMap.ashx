<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.TeachingMent.GetOrgDataMap" %>
