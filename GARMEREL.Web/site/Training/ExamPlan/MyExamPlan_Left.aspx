<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.ExamPlan.MyExamPlan_Left" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>我的考试</title>
<script type="text/javascript">
function getExamList(examId, planId) { location.href = "/Training/Exam/ExamIntroduce.aspx?ExamKey=" + examId + (planId ? "&EPKey=" + planId : ""); }
function Golianxi(examId) { location.href = "/Training/Exam/ExamIntroduce.aspx?ExamKey=" + examId; }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <%=strHtml %>
</form>
</body>
</html>
