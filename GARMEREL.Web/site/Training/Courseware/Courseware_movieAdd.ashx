<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.Courseware.Courseware_movieAdd" %>
