<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.Alipay.return_url" %>
<%-- 页面输出全部由代码写出 (模板或通知应答), 这里不再追加标记 --%>
