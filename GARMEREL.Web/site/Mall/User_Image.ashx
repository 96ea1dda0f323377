<%@ WebHandler Language="C#" Class="GARMEREL.Web.Mall.User_Image" %>
