<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.ExamIntroduce" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <div id="Exam_TitleInfo" runat="server"></div>
    <div id="Exam_StartDate" runat="server"></div>
    <div id="Exam_EndDate" runat="server"></div>
    <div id="Exam_SumDate" runat="server"></div>
    <div id="Exam_SumCount" runat="server"></div>
    <div id="Exam_SumScore" runat="server"></div>
    <div id="Exam_PassScore" runat="server"></div>
    <div id="Exam_Type" runat="server"></div>
    <div id="exam_DisContext" runat="server"></div>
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
