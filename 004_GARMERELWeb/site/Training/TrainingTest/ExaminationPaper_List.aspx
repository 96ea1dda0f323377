<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.TrainingTest.ExaminationPaper_List" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <asp:DropDownList ID="ddlSelect" runat="server" OnSelectedIndexChanged="ddlSelect_SelectedIndexChanged" AutoPostBack="true" />
    <a href="/Training/TrainingTest/TrainingTest_AddQuestions.aspx">手动组卷</a>
    <a href="javascript:strategy()">考后显示策略</a>
    <a href="/Training/TrainingTest/RandomMakeQues.aspx">随机组卷</a>
    <%=TableHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
<script>
    // 考后显示策略 (ExaminationPaper_StrategyForm): 选中行的试卷 = 表格行首复选框的值
    function strategy() { var b = document.querySelector('input[name=checkbox]:checked'); if (!b) { alert('请先选择一行'); return; } location.href = '/Training/TrainingTest/ExaminationPaper_StrategyForm.aspx?ExamKey=' + encodeURIComponent(b.value); }
</script>
</form>
</body>
</html>
