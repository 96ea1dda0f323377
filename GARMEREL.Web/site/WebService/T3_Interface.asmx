<%@ WebService Language="C#" Class="GARMEREL.Web.WebService.T3_Interface" %>
