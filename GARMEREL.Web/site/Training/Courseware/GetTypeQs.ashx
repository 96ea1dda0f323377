<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.Courseware.GetTypeQs" %>
