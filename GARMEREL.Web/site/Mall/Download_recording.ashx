<%@ WebHandler Language="C#" Class="GARMEREL.Web.Mall.Download_recording" %>
