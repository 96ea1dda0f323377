<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.ExamPlan.MyExamPlan_ListMoblie" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>我的考试</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <%=cstableByExam %>
</form>
</body>
</html>
