<%@ WebHandler Language="C#" Class="GARMEREL.Web.WeiXin.SpeedyAnswerInfomation" %>
