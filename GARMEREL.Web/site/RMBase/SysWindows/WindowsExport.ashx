<%@ WebHandler Language="C#" Class="GARMEREL.Web.RMBase.SysWindows.WindowsExport" %>
