<%@ WebHandler Language="C#" Class="GARMEREL.Web.Mall.GetPRINOVIO_Courseware" %>
