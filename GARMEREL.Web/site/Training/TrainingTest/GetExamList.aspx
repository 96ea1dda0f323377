<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.TrainingTest.GetExamList" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>课件考试</title>
<script type="text/javascript">
    // 参加考试 (练习进练习页), 编辑试卷, 新建试卷
    function enterExam(examId, type) { location.href = type == 2 ? "/Training/Exam/Practise.aspx?EKey=" + examId : "/Training/Exam/ExamIntroduce.aspx?ExamKey=" + examId; }
    function editExam(examId) { location.href = "/Training/TrainingTest/ExaminationPaper_Form.aspx?ExamKey=" + examId; }
    function addExam(coursewareId) { location.href = "/Training/TrainingTest/ExaminationPaper_Manager.aspx"; }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p><%= linkButton %></p>
    <%= TableHtml %>
</form>
</body>
</html>
