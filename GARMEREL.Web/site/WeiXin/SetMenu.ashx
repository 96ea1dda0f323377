<%@ WebHandler Language="C#" Class="GARMEREL.Web.WeiXin.SetMenu" %>
