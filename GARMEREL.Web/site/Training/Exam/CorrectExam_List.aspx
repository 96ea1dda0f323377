<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.CorrectExam_List" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>考试批改</title></head>
<body>
<form id="form1" runat="server" method="post">
    <label for="ddl_PpType">评改状态</label> <asp:DropDownList ID="ddl_PpType" runat="server" AutoPostBack="true" />
    <label for="Searchwhere">查询条件</label> <select id="Searchwhere" runat="server"></select>
    <label for="txt_Search">关键字</label> <input type="text" id="txt_Search" runat="server" />
    <asp:LinkButton ID="lbtSearch" runat="server" OnClick="lbtSearch_Click" Text="查询" />
    <a href="javascript:void(0)" onclick="correct()">批改</a>
    <a href="javascript:void(0)" onclick="delResult()">删除</a>
    <%= TableHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
<script type="text/javascript">
    // 删除选中的考试记录 (DeleteExamInfo.ashx, action=del, pV = 记录编号, 逗号分隔)
    function delResult() {
        var a = [], b = document.querySelectorAll('input[name=checkbox]:checked');
        for (var i = 0; i < b.length; i++) a.push(b[i].value);
        if (a.length == 0) { alert('请先选择一行'); return; }
        if (!confirm('删除选中的考试记录?')) return;
        var x = new XMLHttpRequest(); x.open('GET', '/Training/Exam/DeleteExamInfo.ashx?action=del&pV=' + encodeURIComponent(a.join(',')), true);
        x.onload = function () { location.reload(); }; x.send();
    }
    // 批改: 打开所选考试结果的试卷 (逐题赋分)
    function correct() {
        var c = document.querySelector('input[name=checkbox]:checked');
        if (c) location.href = 'ResultExam.aspx?HashKey=' + c.value + '&correct=1';
    }
</script>
</body>
</html>
