<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.Report" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>考试报告</title>
<script src="/Themes/Scripts/CreateContextJs.js" type="text/javascript"></script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h2 id="examName" runat="server"></h2>
    <div id="examInfo" runat="server">
        考生: <span id="userName" runat="server"></span><br />
        得分: <span id="score" runat="server"></span> / 总分: <span id="sumCount" runat="server"></span> 及格分: <span id="passScore" runat="server"></span><br />
        结果: <span id="isThrough" runat="server"></span> 正确率: <span id="accuracy" runat="server"></span> 排名: <%= Paimingindex %> 用时: <%= resulttime %><br />
        题数: <span id="quesCount" runat="server"></span> 考试时长: <span id="examDate" runat="server"></span><br />
        答对: <span id="rightNums" runat="server"></span><br />
        答错: <span id="errorNums" runat="server"></span><br />
        未答: <span id="notNums" runat="server"></span><br />
        <a href="ResultExam.aspx?HashKey=<%= HttpUtility.UrlEncode(Request["key"]) %>">查看试卷</a>
        | <a href="Exam_PersonalData.aspx?HashKey=<%= HttpUtility.UrlEncode(Request["key"]) %>">个人考试分析</a>
        <% if (!string.IsNullOrEmpty(Request["EPKey"])) { %>| <a href="/Training/DataStatistics/ExamPlan_PersonalData.aspx?EPkey=<%= HttpUtility.UrlEncode(Request["EPKey"]) %>">考试计划个人成绩</a><% } %>
    </div>
    <div id="examInfo1" runat="server" style="display:none;"><%= ShowContent %></div>
</form>
</body>
</html>
