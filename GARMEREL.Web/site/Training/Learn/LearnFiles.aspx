<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.LearnFiles" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%=courTitle %></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h2><%=courTitle %></h2>
    <ul id="types"><%=strHtml %></ul>
    <div id="files"><%=pageHtml %></div>
<script>function getoffice(u) { window.open(u); }</script>
</form>
</body>
</html>
