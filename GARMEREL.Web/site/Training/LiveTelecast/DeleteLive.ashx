<%@ WebHandler Language="C#" Class="GARMEREL.Web.Training.LiveTelecast.DeleteLive" %>
