<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.plan.Plan_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>培训计划</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <a href="/Training/plan/Plan_Form.aspx">新建培训计划</a>
    <p><input type="button" value="参训人员" onclick="planUsers()" /> (选中一个计划, 列出其参训学员)</p>
    <table class="grid"><tbody id="planUsers"></tbody></table>
    <%= TableHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
<script>
    // 工具栏按钮 (LoadButton) 的脚本: 选中行的主键 = 表格行首复选框的值
    function selectedKey() { var b = document.querySelector('input[name=checkbox]:checked'); if (!b) { alert('请先选择一行'); return null; } return b.value; }
    // 计划的参训学员 (GetPlan_UserList.ashx, 由计划的部门/角色/工作组展开)
    function planUsers() {
        var k = selectedKey(); if (!k) return;
        var x = new XMLHttpRequest(); x.open('GET', '/Training/plan/GetPlan_UserList.ashx?key=' + encodeURIComponent(k), true);
        x.onload = function () {
            var list = JSON.parse(x.responseText), html = '<tr><th>账号</th><th>姓名</th></tr>';
            for (var i = 0; i < list.length; i++) html += '<tr><td>' + list[i].User_Account + '</td><td>' + list[i].User_Name + '</td></tr>';
            document.getElementById('planUsers').innerHTML = html;
        };
        x.send();
    }
    function edit() { var k = selectedKey(); if (k) location.href = '/Training/plan/Plan_Form.aspx?key=' + encodeURIComponent(k); }
</script>
</form>
</body>
</html>
