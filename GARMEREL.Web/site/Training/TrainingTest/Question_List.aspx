<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.TrainingTest.Question_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>试题管理</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <input type="hidden" id="txtrfP" runat="server" />
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <a href="/Training/TrainingTest/TrainingTest_AddQuestions.aspx">添加试题</a>
    <%=TableHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
<script>
    // 工具栏按钮 (LoadButton) 的脚本: 选中行的主键 = 表格行首复选框的值
    function selectedKey() { var b = document.querySelector('input[name=checkbox]:checked'); if (!b) { alert('请先选择一行'); return null; } return b.value; }
    function del() { var k = selectedKey(); if (!k || !confirm('删除选中的试题?')) return; var x = new XMLHttpRequest(); x.open('GET', '/Training/TrainingTest/Question_List.aspx?action=delque&keys=' + encodeURIComponent("'" + k + "'"), true);
        x.onload = function () { var r = x.responseText.split(','); if (r[0] == '1') alert('试题已用于试卷: ' + r[1]); else location.reload(); }; x.send(); }
    function move() { var a = [], b = document.querySelectorAll('input[name=checkbox]:checked'); for (var i = 0; i < b.length; i++) a.push(b[i].value); if (a.length == 0) { alert('请先选择一行'); return; } location.href = '/Training/Exam/UpdateSrort.aspx?key=' + encodeURIComponent(a.join(',')); }
</script>
</form>
</body>
</html>
