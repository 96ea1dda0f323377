<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Courseware.Office.OfficeShow" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>文档预览</title></head>
<body>
<form id="form1" runat="server" method="post">
    <%=downbutton %>
    <object id="officeView" data="<%=filespath %>" type="application/x-shockwave-flash" style="width:100%;height:600px;"><a href="<%=filespath.Substring(0, filespath.LastIndexOf('.')) %>.pdf">PDF</a></object>
    <table class="grid"><%=htmlstr %></table>
</form>
</body>
</html>
