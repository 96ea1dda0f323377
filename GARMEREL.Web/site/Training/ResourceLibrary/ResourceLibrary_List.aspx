<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.ResourceLibrary.ResourceLibrary_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>资源库</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <a href="/Training/ResourceLibrary/ResourceLibrary_Form.aspx">上传资源</a> <a href="javascript:void(0)" onclick="del()">删除</a>
    <%=TableHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
<script>
    // 工具栏按钮 (LoadButton) 的脚本: 选中行的主键 = 表格行首复选框的值
    function selectedKey() { var b = document.querySelector('input[name=checkbox]:checked'); if (!b) { alert('请先选择一行'); return null; } return b.value; }
    function edit() { var k = selectedKey(); if (k) location.href = '/Training/ResourceLibrary/ResourceLibraryEdit.aspx?key=' + encodeURIComponent(k); }
    // 删除勾选的资源 (连同文件): 主键 "编号`文件地址", 多个以逗号分隔; ResourceLibrary_Delete.ashx 答删除的条数
    function del() {
        var b = document.querySelectorAll('input[name=checkbox]:checked'), k = [];
        for (var i = 0; i < b.length; i++) k.push(b[i].value);
        if (!k.length) { alert('请先选择一行'); return; }
        if (!confirm('删除选中的资源?')) return;
        var x = new XMLHttpRequest(); x.open('POST', '/Training/ResourceLibrary/ResourceLibrary_Delete.ashx', true);
        x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
        x.onload = function () { if (parseInt(x.responseText, 10) > 0) location.reload(); else alert('删除失败'); };
        x.send('key=' + encodeURIComponent(k.join(',')));
    }
</script>
</form>
</body>
</html>
