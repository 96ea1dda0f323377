<%@ WebHandler Language="C#" Class="GARMEREL.Web.Member.iMessage" %>
