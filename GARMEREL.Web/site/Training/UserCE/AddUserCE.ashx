<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.UserCE.AddUserCE" %>
