<%@ WebHandler Language="C#" Class="GARMEREL.Web.LiveTelecast.GetLiveHistory" %>
