<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.ExamSchoolAssignment" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>作业</title>
<script src="/Themes/Scripts/CreateContextJs.js" type="text/javascript"></script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <%-- 打开方式: ExamSchoolAssignment.aspx?EKey=试卷编号[&EPKey=计划编号]; 每次打开生成一份答卷 --%>
    <h2 id="ExaminationPaperTitle" runat="server"></h2>
    已答: <span id="currQueCount" runat="server"></span>/<%= SumCount %>
    <div id="linkState"><%= LinkStateHtml %></div>
    <div id="questions"><%= QuestionHtml %></div>
    <a id="btnSubmit" href="javascript:void(0)" onclick="submitExam()">提交作业</a>
</form>
<script type="text/javascript">
    var resultKey = '<%= hashKey %>';
    // 剩余时间 (分:秒, 从试卷时长倒数), 答题与提交时带上, 报告页据此算用时
    var total = <%= (new CalroTra.Dal.ADOTKS_ExaminationPaper().GetByKey(Request["EKey"]) ?? new CalroTra.Models.PRINOVIO_ExaminationPaper()).Examination_QuestionDate %> * 60, opened = new Date().getTime();
    function overplus() { var left = Math.max(0, total - Math.floor((new Date().getTime() - opened) / 1000)); return Math.floor(left / 60) + ':' + ('0' + left % 60).slice(-2); }
    // 作答: 每答一题存到答卷 XML (ReplyQuesion.ashx); 提交: 到成绩报告页计分 (Report.aspx)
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
        x.send('resultKey=' + resultKey + '&queKey=' + encodeURIComponent(name) + '&replay=' + encodeURIComponent(vals.join('')) + '&overplus=' + overplus() + '&index=' + index);
    }
    document.getElementById('questions').onchange = function (e) { reply(e.target.name, 0); };
    function submitExam() {
        location.href = 'Report.aspx?key=' + resultKey + '&overplus=' + overplus() + '<%= string.IsNullOrEmpty(Request["EPKey"]) ? "" : "&EPKey=" + HttpUtility.UrlEncode(Request["EPKey"]) %>';
    }
</script>
</body>
</html>
