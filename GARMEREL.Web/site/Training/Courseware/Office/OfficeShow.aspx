<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Courseware.Office.OfficeShow" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>文档预览</title>
<script src="/Template/default/tpl.js"></script></head>
<body>
<form id="form1" runat="server" method="post">
    <%=downbutton %>
    <div id="officeView">正在生成预览文件...</div>
    <table class="grid"><%=htmlstr %></table>
</form>
<script>
    // 课件的试卷: 练习 (Golianxi) 和考试 (getExamList) 都从考试说明页开始
    function getExamList(examId, planId) { location.href = '/Training/Exam/ExamIntroduce.aspx?ExamKey=' + examId + (planId ? '&EPKey=' + planId : ''); }
    function Golianxi(examId) { location.href = '/Training/Exam/ExamIntroduce.aspx?ExamKey=' + examId; }
    // GetOffice.ashx 按文件路径 p 生成预览文件 (同名 .pdf/.swf), 答 go 后显示生成的 PDF, 否则显示它的提示
    var pdf = '<%=filespath.Substring(0, filespath.LastIndexOf('.')) %>.pdf';
    post('/Training/Courseware/Office/GetOffice.ashx', { p: '<%=officepath %>' }, function (t) {
        document.getElementById('officeView').innerHTML = t == 'go'
            ? '<object data="' + pdf + '" type="application/pdf" style="width:100%;height:600px;"><a href="' + pdf + '">PDF</a></object>' : t;
    });
</script>
</body>
</html>
