<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.ExamPlan.mobile_examtask" %>
<%@ Register TagPrefix="uc" TagName="mobile_foot" Src="~/UserControl/mobile_foot.ascx" %>
<%@ Register TagPrefix="uc" TagName="mobile_head" Src="~/UserControl/mobile_head.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>考试任务</title>
<script type="text/javascript">
function getExamList(examId, planId) { location.href = "/Training/Exam/ExamIntroduce.aspx?ExamKey=" + examId + (planId ? "&EPKey=" + planId : ""); }
function $(sel) { return { load: function (u) { var x = new XMLHttpRequest(); x.open("GET", u); x.onload = function () { var e = document.getElementById(sel.substring(1)); if (e) e.innerHTML = x.responseText; }; x.send(); } }; }
function Golianxi(examId) { location.href = "/Training/Exam/ExamIntroduce.aspx?ExamKey=" + examId; }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:mobile_head ID="Head1" runat="server" />
    <%=strHtml %>
    <uc:mobile_foot ID="Foot1" runat="server" />
</form>
</body>
</html>
