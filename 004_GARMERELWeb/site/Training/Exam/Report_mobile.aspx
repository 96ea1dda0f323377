<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.Report_mobile" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <div id="examName" runat="server"></div>
    <div id="score" runat="server"></div>
    <div id="sumCount" runat="server"></div>
    <div id="isThrough" runat="server"></div>
    <div id="accuracy" runat="server"></div>
    <div id="errorNums" runat="server"></div>
    <div id="notNums" runat="server"></div>
    <div id="rightNums" runat="server"></div>
    <div id="quesCount" runat="server"></div>
    <div id="passScore" runat="server"></div>
    <div id="examDate" runat="server"></div>
    <div id="userName" runat="server"></div>
    <a href="ResultExam_mobile.aspx?HashKey=<%= HttpUtility.UrlEncode(Request["key"]) %>">查看试卷</a>
</form>
</body>
</html>
