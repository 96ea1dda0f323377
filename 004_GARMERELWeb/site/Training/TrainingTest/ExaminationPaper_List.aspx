<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.TrainingTest.ExaminationPaper_List" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>试卷管理</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="ddlSelect">试卷类别</label> <asp:DropDownList ID="ddlSelect" runat="server" OnSelectedIndexChanged="ddlSelect_SelectedIndexChanged" AutoPostBack="true" />
    <a href="/Training/TrainingTest/TrainingTest_AddQuestions.aspx">手动组卷</a>
    <a href="/Training/TrainingTest/RandomMakeQues.aspx">随机组卷</a>
    <%=TableHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
