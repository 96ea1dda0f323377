<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.Report_mobile" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>考试报告</title>
<script src="/Themes/Scripts/CreateContextJs.js" type="text/javascript"></script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <div id="examName" runat="server"></div>
    <p>考生: <span id="userName" runat="server"></span></p>
    <p>得分: <span id="score" runat="server"></span> / 总分: <span id="sumCount" runat="server"></span> 及格分: <span id="passScore" runat="server"></span></p>
    <p>结果: <span id="isThrough" runat="server"></span> 正确率: <span id="accuracy" runat="server"></span></p>
    <p>题数: <span id="quesCount" runat="server"></span> 考试时长: <span id="examDate" runat="server"></span></p>
    <p>答对: <span id="rightNums" runat="server"></span></p>
    <p>答错: <span id="errorNums" runat="server"></span></p>
    <p>未答: <span id="notNums" runat="server"></span></p>
    <a href="ResultExam_mobile.aspx?HashKey=<%= HttpUtility.UrlEncode(Request["key"]) %>">查看试卷</a>
</form>
</body>
</html>
