<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.Examination" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>考试</title>
<script src="/Themes/Scripts/CreateContextJs.js" type="text/javascript"></script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h2 id="ExaminationPaperTitle" runat="server"></h2>
    剩余时间: <span id="surplusDate" runat="server"></span> 已答: <span id="currQueCount" runat="server"></span>/<%= SumCount %>
    <div id="linkState"><%= LinkStateHtml %></div>
    <div id="questions"><%= QuestionHtml %></div>
    <a id="btnSubmit" href="javascript:void(0)" onclick="submitExam()">交卷</a>
</form>
<script type="text/javascript">
    var resultKey = '<%= resultKey %>';
    // 作答: 每答一题存到考试XML (ReplyQuesion.ashx), 多个选项/填空按试题答案的写法用 "、" 连接, 交卷: 到成绩报告页计分 (Report.aspx, exam = 试卷, 报告页显示试卷的考后策略)
    function reply(name, index) {
        var els = document.getElementsByName(name), vals = [];
        for (var i = 0; i < els.length; i++) {
            var el = els[i];
            if (el.type == 'radio' || el.type == 'checkbox') { if (el.checked) vals.push(el.getAttribute('data')); }
            else vals.push(el.value);
        }
        var x = new XMLHttpRequest();
        x.open('POST', 'ReplyQuesion.ashx', true);
        x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
        x.send('resultKey=' + resultKey + '&queKey=' + encodeURIComponent(name) + '&replay=' + encodeURIComponent(vals.join('、'))
            + '&overplus=' + encodeURIComponent(document.getElementById('surplusDate').innerHTML) + '&index=' + index);
    }
    document.getElementById('questions').onchange = function (e) { reply(e.target.name, 0); };
    function submitExam() {
        location.href = 'Report.aspx?key=' + resultKey + '&overplus=' + encodeURIComponent(document.getElementById('surplusDate').innerHTML)
            + '&exam=<%= exam == null ? "" : exam.Examination_EpId %>'
            + '<%= string.IsNullOrEmpty(Request["EPKey"]) ? "" : "&EPKey=" + HttpUtility.UrlEncode(Request["EPKey"]) %>';
    }
</script>
</body>
</html>
