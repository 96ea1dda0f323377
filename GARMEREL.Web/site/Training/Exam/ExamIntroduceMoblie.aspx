<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.ExamIntroduceMoblie" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>考试说明</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <a id="btnStartExam" href="javascript:void(0)" onclick="startExam()">开始考试</a>
    <a id="continueClick"  href="javascript:void(0)" style="display:none" onclick="location.href='ExaminationMoblie.aspx?HashKey=' + this.getAttribute('data') + epQuery">继续考试</a>
</form>
<script type="text/javascript">
    var epQuery = '<%= string.IsNullOrEmpty(Request["EPKey"]) ? "" : "&EPKey=" + HttpUtility.UrlEncode(Request["EPKey"]) %>';
    // 开始考试: CreateExam.ashx 建立本次考试 (成绩记录 + 考试XML), 返回的成绩 Key 进入考试页
    function startExam() {
        var x = new XMLHttpRequest();
        x.open('GET', 'CreateExam.ashx?ExamKey=<%= HttpUtility.UrlEncode(Request["ExamKey"]) %>' + epQuery + '&t=' + new Date().getTime(), true);
        x.onload = function () {
            var r = x.responseText;
            if (r.length > 10) location.href = 'ExaminationMoblie.aspx?HashKey=' + r + epQuery;
            else alert('创建考试失败 (' + r + ')');
        };
        x.send();
    }
</script>
</body>
</html>
