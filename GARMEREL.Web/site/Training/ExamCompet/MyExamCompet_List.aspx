<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.ExamCompet.MyExamCompet_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>我的竞赛</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <h2><%= ExamCompet_Name %></h2>
    <%= cstable %>
</form>
<script type="text/javascript">
    // 参加竞赛的考试: 考试说明页 (竞赛编号作为计划编号), 练习卷: 练习页
    function getExamList(examKey, competKey, maxUser) { location.href = '/Training/Exam/ExamIntroduce.aspx?ExamKey=' + examKey + '&EPKey=' + competKey; }
    function Golianxi(examKey) { location.href = '/Training/Exam/Practise.aspx?EKey=' + examKey; }
</script>
</body>
</html>
