<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.Practise_mobile" %>
<!DOCTYPE html>
<html>
<head id="Head2" runat="server"><meta charset="utf-8" /><title>练习</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <div id="ExaminationPaperTitle" runat="server"></div>
    <div id="questions"><%= examHtml %></div>
</form>
</body>
</html>
