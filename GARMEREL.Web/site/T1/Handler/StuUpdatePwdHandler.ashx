<%@ WebHandler Language="C#" Class="GARMEREL.Web.T1.Handler.StuUpdatePwdHandler" %>
