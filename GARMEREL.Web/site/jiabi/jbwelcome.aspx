<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.jiabi.jbwelcome" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>假币鉴别考试</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h2 id="Exam_TitleInfo" runat="server">假币鉴别考试</h2>
    <table class="frm">
        <tr><th>开始时间：</th><td><span id="Exam_StartDate" runat="server"></span></td></tr>
        <tr><th>结束时间：</th><td><span id="Exam_EndDate" runat="server"></span></td></tr>
        <tr><th>考试时长(分钟)：</th><td><span id="Exam_SumDate" runat="server"></span></td></tr>
    </table>
    <div id="ksxz" runat="server"></div>
    <p id="promptTxt" runat="server"></p>
    <a id="btnStartExam" runat="server" href="jbExamination.aspx">开始考试</a>
</form>
</body>
</html>
