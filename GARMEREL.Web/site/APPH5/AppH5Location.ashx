<%@ WebHandler Language="C#" Class="GARMEREL.Web.APPH5.AppH5Location" %>
