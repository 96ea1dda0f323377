<%@ WebHandler Language="C#" Class="GARMEREL.Web.WeiXin.UploadImage" %>
