<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.ResultExam_mobile" %>
<%@ Register TagPrefix="uc" TagName="mobile_foot" Src="~/UserControl/mobile_foot.ascx" %>
<%@ Register TagPrefix="uc" TagName="mobile_head" Src="~/UserControl/mobile_head.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:mobile_head ID="Head2" runat="server" />
    <div id="ExaminationPaperTitle" runat="server"></div>
    <div id="txtStuName" runat="server"></div>
    <div id="txtScore" runat="server"></div>
    <div id="txtAccuracy" runat="server"></div>
    <div id="txtIsThrough" runat="server"></div>
    <div id="linkState"><%= LinkStateHtml %></div>
    <div id="questions"><%= QuestionHtml %></div>
    <uc:mobile_foot ID="Foot1" runat="server" />
</form>
</body>
</html>
