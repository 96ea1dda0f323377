<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.ExamPrint" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>打印试卷</title>
<script src="/Themes/Scripts/CreateContextJs.js" type="text/javascript"></script>
<script type="text/javascript">
    // 代码写出的警告 (showWarningMsg(文字)) 用对话框显示
    function showWarningMsg(msg) { alert(msg); }
</script>
</head>
<body>
<form id="form1" runat="server" method="post">
    <h2 id="paperTitle"><%= ExaminationPaperTitle %></h2>
    <div id="paperInfo">总分: <%= SumScore %> 及格分: <%= PassScore %> 题数: <%= QuestionCount %> 时长: <%= QuestionDate %> <%= StuSocre %></div>
    <div id="questions"><%= QuestionHtml %></div>
    <div id="answers"><%= AnserHtml %></div>
    <a href="javascript:window.print()">打印</a>
</form>
</body>
</html>
