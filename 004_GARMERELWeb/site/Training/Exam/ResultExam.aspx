<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.ResultExam" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <div id="ExaminationPaperTitle" runat="server"></div>
    <div id="txtStuName" runat="server"></div>
    <div id="txtScore" runat="server"></div>
    <div id="txtAccuracy" runat="server"></div>
    <div id="txtIsThrough" runat="server"></div>
    <div id="linkState"><%= LinkStateHtml %></div>
    <div id="questions"><%= QuestionHtml %></div>
</form>
</body>
</html>
