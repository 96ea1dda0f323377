<%@ WebHandler Language="C#" Class="GARMEREL.Web.RMBase.SysUser.GetRegisterTo" %>
