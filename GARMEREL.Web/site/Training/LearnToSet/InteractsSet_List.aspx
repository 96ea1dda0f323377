<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.LearnToSet.InteractsSet_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>互动审核</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <%=wintable %>
    <uc:PageControl ID="PageControl1" runat="server" />
<script>
    // 工具栏 "审核" 按钮: 审核通过打勾的学习互动 (主键 = 行首复选框的值)
    function shenhe() { var k = [].map.call(document.querySelectorAll('input[name=checkbox]:checked'), function (b) { return b.value; }).join(','); if (!k) { alert('请先选择一行'); return; }
        var x = new XMLHttpRequest(); x.open('POST', '/Training/LearnToSet/Coursware_ToExamin.ashx', true); x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
        x.onload = function () { alert(x.responseText == '1' ? '操作成功' : '操作失败'); location.reload(); }; x.send('key=' + encodeURIComponent(k) + '&action=Interacts'); }
</script>
</form>
</body>
</html>
