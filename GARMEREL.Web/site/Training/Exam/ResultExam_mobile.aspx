<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.ResultExam_mobile" %>
<%@ Register TagPrefix="uc" TagName="mobile_foot" Src="~/UserControl/mobile_foot.ascx" %>
<%@ Register TagPrefix="uc" TagName="mobile_head" Src="~/UserControl/mobile_head.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>查看试卷</title>
<script src="/Themes/Scripts/CreateContextJs.js" type="text/javascript"></script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:mobile_head ID="Head2" runat="server" />
    <div id="ExaminationPaperTitle" runat="server"></div>
    <p>考生: <span id="txtStuName" runat="server"></span> 得分: <span id="txtScore" runat="server"></span>
       正确率: <span id="txtAccuracy" runat="server"></span> 结果: <span id="txtIsThrough" runat="server"></span></p>
    <div id="linkState"><%= LinkStateHtml %></div>
    <div id="questions"><%= QuestionHtml %></div>
    <uc:mobile_foot ID="Foot1" runat="server" />
</form>
</body>
</html>
