<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.Admin.New_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>新闻</title></head>
<body>
<form id="form1" runat="server" method="post">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <p><a href="/Mall/Admin/New_Form.aspx">新增新闻</a></p>
    <%= wintable %>
    <uc:PageControl ID="PageControl1" runat="server" />
<script>
    // 工具栏按钮 (LoadButton) 的脚本: 选中行的主键 = 表格行首复选框的值
    function selectedKey() { var b = document.querySelector('input[name=checkbox]:checked'); if (!b) { alert('请先选择一行'); return null; } return b.value; }
    function edit() { var k = selectedKey(); if (k) location.href = '/Mall/Admin/New_Form.aspx?Key=' + encodeURIComponent(k); }
</script>
</form>
</body>
</html>
