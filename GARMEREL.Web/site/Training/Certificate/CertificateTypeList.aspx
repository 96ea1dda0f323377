<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Certificate.CertificateTypeList" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>证书类型</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <a href="/Training/Certificate/CertificateTypeForm.aspx">新增类型</a>
    <table class="grid" id="certTypes"><thead><tr><th>类型名称</th><th style="display:none">编号</th><th>证书数</th></tr></thead><tbody><%= TableTree_CoursewareType %></tbody></table>
<script>
    // 工具栏按钮 (LoadButton) 的脚本: 点击一行选中, 主键在行的第二个 (隐藏) 单元格
    var selKey = null;
    document.addEventListener('click', function (e) { var tr = e.target.closest ? e.target.closest('#certTypes tr') : null; if (tr && tr.cells.length > 1 && tr.parentNode.tagName != 'THEAD') { var all = tr.parentNode.rows; for (var i = 0; i < all.length; i++) all[i].style.background = ''; tr.style.background = '#dde'; selKey = tr.cells[1].innerText.trim(); } });
    function selectedKey() { if (!selKey) { alert('请先选择一行'); return null; } return selKey; }
    function edit() { var k = selectedKey(); if (k) location.href = '/Training/Certificate/CertificateTypeForm.aspx?key=' + encodeURIComponent(k); }
</script>
</form>
</body>
</html>
