<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.ExamT3Score_list" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>T3 考试成绩</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <%-- T3 考试成绩由外部 T3 系统按账号和学号查询 (设置项 T3SeverOpen) --%>
    <p>账号: <%= username %> 学号: <%= usercode %> 角色: <%= Roletype %></p>
    <div id="t3list"></div>
</form>
</body>
</html>
