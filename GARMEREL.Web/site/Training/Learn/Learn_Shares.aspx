<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.Learn_SharesList" %>
<%-- 课件附件的下载地址 (Learn_FenWen, LearnFiles, OfficeShow 的链接): ?id=附件&url=文件, 记下载次数后转到文件 --%>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>下载</title></head>
<body><form id="form1" runat="server"></form></body>
</html>
