<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.QA.QA_Check" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>问答审核</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <%= wintable %>
    <uc:PageControl ID="PageControl1" runat="server" />
<script>
    // 表头 "全选" (代码写出的 checkAllOff 调它): 勾选或取消本页各行的复选框
    function CheckAllLine() { var b = document.getElementsByName('checkbox'), c = !(b.length && b[0].checked); for (var i = 0; i < b.length; i++) b[i].checked = c; }
    function detail() { var b = document.querySelector('input[name=checkbox]:checked'); if (!b) { alert('请先选择一行'); return; } location.href = '/Mall/QA/QADetail_List.aspx?qaid=' + encodeURIComponent(b.value); }
</script>
</form>
</body>
</html>
