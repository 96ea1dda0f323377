<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.ExamIntroduce" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>考试说明</title>
<script src="/Themes/Scripts/CreateContextJs.js" type="text/javascript"></script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h2 id="Exam_TitleInfo" runat="server"></h2>
    <p>开始时间: <span id="Exam_StartDate" runat="server"></span> 结束时间: <span id="Exam_EndDate" runat="server"></span></p>
    <p>考试时长(分钟): <span id="Exam_SumDate" runat="server"></span> 题数: <span id="Exam_SumCount" runat="server"></span>
       总分: <span id="Exam_SumScore" runat="server"></span> 及格分: <span id="Exam_PassScore" runat="server"></span> 试卷类型: <span id="Exam_Type" runat="server"></span></p>
    <p>说明: <span id="exam_DisContext" runat="server"></span></p>
    <div id="promptTxt" runat="server"></div>
    <a id="btnStartExam" runat="server" href="javascript:void(0)" onclick="startExam()">开始考试</a>
    <a id="continueClick" runat="server" href="javascript:void(0)" onclick="location.href='Examination.aspx?HashKey=' + this.getAttribute('data') + epQuery">继续考试</a>
</form>
<script type="text/javascript">
    var epQuery = '<%= string.IsNullOrEmpty(Request["EPKey"]) ? "" : "&EPKey=" + HttpUtility.UrlEncode(Request["EPKey"]) %>';
    // 开始考试: CreateExam.ashx 建立本次考试 (成绩记录 + 考试XML), 返回的成绩 Key 进入考试页
    function startExam() {
        var x = new XMLHttpRequest();
        x.open('GET', 'CreateExam.ashx?ExamKey=<%= HttpUtility.UrlEncode(exam) %>' + epQuery + '&t=' + new Date().getTime(), true);
        x.onload = function () {
            var r = x.responseText;
            if (r.length > 10) location.href = 'Examination.aspx?HashKey=' + r + epQuery;
            else alert('创建考试失败 (' + r + ')');
        };
        x.send();
    }
</script>
</body>
</html>
