<%@ WebHandler Language="C#" Class="GARMEREL.Web.APP.userlogin" %>
