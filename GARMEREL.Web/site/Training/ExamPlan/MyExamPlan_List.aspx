<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.ExamPlan.MyExamPlan_List" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title><%=ExamPlan_Name %></title>
<script type="text/javascript">
function getExamList(examId, planId) { location.href = '/Training/Exam/ExamIntroduce.aspx?ExamKey=' + examId + '&EPKey=' + planId; }
function Golianxi(examId) { location.href = '/Training/Exam/ExamIntroduce.aspx?ExamKey=' + examId; }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <%=cstable %>
</form>
</body>
</html>
