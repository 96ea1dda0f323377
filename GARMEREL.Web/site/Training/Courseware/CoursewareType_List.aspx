<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Courseware.CoursewareType_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>课件分类</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <a href="/Training/Courseware/CoursewareType_Form.aspx">新增分类</a> <a href="javascript:void(0)" onclick="del()">删除</a> <a href="javascript:void(0)" onclick="sync()">同步学校数据</a>
    <table class="grid" id="typeTree"><%=TableTree_CoursewareType %></table>
<script>
    // 工具栏按钮 (LoadButton) 的脚本: 点击一行选中, 主键在行的第二个 (隐藏) 单元格
    var selKey = null;
    document.addEventListener('click', function (e) { var tr = e.target.closest ? e.target.closest('#typeTree tr') : null; if (tr && tr.cells.length > 1 && tr.parentNode.tagName != 'THEAD') { var all = tr.parentNode.rows; for (var i = 0; i < all.length; i++) all[i].style.background = ''; tr.style.background = '#dde'; selKey = tr.cells[1].innerText.trim(); } });
    function selectedKey() { if (!selKey) { alert('请先选择一行'); return null; } return selKey; }
    function edit() { var k = selectedKey(); if (k) location.href = '/Training/Courseware/CoursewareType_Form.aspx?key=' + encodeURIComponent(k); }
    function post(url, data, done) {
        var x = new XMLHttpRequest(); x.open('POST', url, true);
        x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
        x.onload = function () { done(x.responseText.replace(/^\s+|\s+$/g, '')); };
        x.send(data);
    }
    // 删除选中的分类及其下级分类 (CoursewareType_List_Del.ashx 答删除的条数)
    function del() {
        var k = selectedKey(); if (!k || !confirm('删除该分类及其下级分类?')) return;
        post('/Training/Courseware/CoursewareType_List_Del.ashx', 'key=' + encodeURIComponent(k), function (r) { if (parseInt(r, 10) > 0) location.reload(); else alert('删除失败'); });
    }
    // 按学校系统的学历、专业、课程分类重建课件分类和课件 (OpenDataSynchronous.ashx: 1 成功, 0 学校系统没有分类数据)
    function sync() {
        if (!confirm('同步将清空现有的课件分类和课件, 按学校系统的分类重建, 确定?')) return;
        post('/Training/Courseware/OpenDataSynchronous.ashx', '', function (r) { if (r == '1') location.reload(); else alert('学校系统没有学历、专业或课程分类数据'); });
    }
</script>
</form>
</body>
</html>
