<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.Learn_Custom_Sys" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%=name %></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h2 id="name"><%=name %></h2>
    <pre id="layout"></pre>
<script>document.getElementById('layout').textContent = "<%=json %>";</script>
</form>
</body>
</html>
