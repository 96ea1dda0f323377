<%@ WebHandler Language="C#" Class="GARMEREL.Web.WeiXin.CreateWeiXinUserInfo" %>
