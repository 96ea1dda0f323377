<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.ResultExam" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>查看试卷</title>
<script src="/Themes/Scripts/CreateContextJs.js" type="text/javascript"></script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <div id="ExaminationPaperTitle" runat="server"></div>
    <p>考生: <span id="txtStuName" runat="server"></span> 得分: <span id="txtScore" runat="server"></span>
       正确率: <span id="txtAccuracy" runat="server"></span> 结果: <span id="txtIsThrough" runat="server"></span></p>
    <a href="ExamPrint.aspx?key=<%= HttpUtility.UrlEncode(Request["HashKey"]) %>">打印</a> <a href="ExamExport.ashx?key=<%= HttpUtility.UrlEncode(Request["HashKey"]) %>">导出答卷</a>
    <div id="linkState"><%= LinkStateHtml %></div>
    <div id="questions"><%= QuestionHtml %></div>
</form>
<% if (Request["correct"] == "1") { %>
<a href="Report.aspx?key=<%= HttpUtility.UrlEncode(Request["HashKey"]) %>&action=correct">完成批改</a>
<script type="text/javascript">
    // 手动批改: 每题一个得分框, 改动即存到考试XML (CorrectExamHandle.ashx); 完成批改后到报告页重新计分
    var hashKey = '<%= HttpUtility.JavaScriptStringEncode(Request["HashKey"]) %>';
    var qs = document.querySelectorAll('.ques_Context[data-key]');
    for (var i = 0; i < qs.length; i++) {
        var inp = document.createElement('input');
        inp.setAttribute('data-key', qs[i].getAttribute('data-key'));
        inp.placeholder = '得分';
        inp.onchange = function () {
            var x = new XMLHttpRequest();
            x.open('POST', 'CorrectExamHandle.ashx', true);
            x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
            x.send('HashKey=' + hashKey + '&quesionKey=' + this.getAttribute('data-key') + '&score=' + encodeURIComponent(this.value));
        };
        qs[i].appendChild(inp);
    }
</script>
<% } %>
</body>
</html>
