<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.ExamBusyworkCorrect" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>作业批改</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="ddl_PpType">评改状态</label> <asp:DropDownList ID="ddl_PpType" runat="server" AutoPostBack="true" />
    <label for="Searchwhere">查询条件</label> <select id="Searchwhere" runat="server"></select>
    <label for="txt_Search">关键字</label> <input type="text" id="txt_Search" runat="server" />
    <asp:LinkButton ID="lbtSearch" runat="server" OnClick="lbtSearch_Click" Text="查询" />
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <a href="javascript:void(0)" onclick="correct()">批改</a>
    <%= TableHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
<script type="text/javascript">
    // 批改: 打开所选作业的答卷 (逐题赋分)
    function correct() {
        var c = document.querySelector('input[name=checkbox]:checked');
        if (c) location.href = 'ResultExam.aspx?HashKey=' + c.value + '&correct=1';
    }
</script>
</body>
</html>
