<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Chapter.Index" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>题库</title>
<script type="text/javascript">
    // 自定义考试的试卷列表用 $(...).load(url) 载入
    function $(sel) { return { load: function (url) { var x = new XMLHttpRequest(); x.open("GET", url, true); x.onload = function () { document.querySelector(sel).innerHTML = x.responseText; }; x.send(); } }; }
    function Golianxi(examId) { location.href = "/Training/Exam/ExamIntroduce.aspx?ExamKey=" + examId; }
    function getExamList(examId, name) { location.href = "/Training/Exam/ExamIntroduce.aspx?ExamKey=" + examId; }
    function cishu(n) { location.href = "/Training/Chapter/errlist.aspx"; }
    function nandu(n) { location.href = "/Training/Chapter/SmartQuestion.aspx"; }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p><a href="/Training/Chapter/Chapter_frame.aspx">章节练习</a> | <a href="/Training/Chapter/SmartQuestion.aspx">智能出题</a> | <a href="/Training/Chapter/errlist.aspx">错题本</a></p>
    <h3>自定义考试</h3>
    <ul id="customexam"><%=CustomExam %></ul>
    <% GetErrList(); GetNanList(); %>
    <h3>错题次数</h3>
    <ul id="cishu"><%=cishu %></ul>
    <h3>试题难度</h3>
    <ul id="nandu"><%=nandu %></ul>
</form>
</body>
</html>
