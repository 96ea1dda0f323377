<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.UserMessige.GetMessige" %>
