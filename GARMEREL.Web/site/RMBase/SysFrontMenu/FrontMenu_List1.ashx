<%@ WebHandler Language="C#" Class="GARMEREL.Web.RMBase.SysFrontMenu.FrontMenu_List1" %>
