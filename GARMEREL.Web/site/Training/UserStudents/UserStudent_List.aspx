<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.UserStudents.UserStudent_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>学员</title></head>
<body>
<form id="form1" runat="server" method="post">
<uc:LoadButton ID="LoadButton1" runat="server" />
<p><label for="Searchwhere">查询条件</label> <select id="Searchwhere" runat="server"></select> <input type="text" id="txt_Search" runat="server" title="查询内容" />
 <asp:LinkButton ID="lbtSearch" runat="server" OnClick="lbtSearch_Click" Text="查询" />
 | <a href="/Training/UserStudents/AddUserForm.aspx">导入</a></p>
<div id="stutable"><%= stutable %></div>
<uc:PageControl ID="PageControl1" runat="server" />
<script>
    // 工具栏 "审核" 按钮: 审核通过打勾的学员 (主键 = 行首复选框的值)
    function shenhe() { var k = [].map.call(document.querySelectorAll('input[name=checkbox]:checked'), function (b) { return "'" + b.value + "'"; }).join(','); if (!k) { alert('请先选择学员'); return; }
        var x = new XMLHttpRequest(); x.open('GET', '/Training/UserStudents/UserStudent_List.aspx?action=shenhe&keys=' + encodeURIComponent(k), true); x.onload = function () { location.reload(); }; x.send(); }
    // 工具栏 "课程权限" 按钮: 打开打勾学员的课程/考试权限
    function right() { var b = document.querySelector('input[name=checkbox]:checked'); if (!b) { alert('请先选择学员'); return; } location.href = '/Training/UserCE/UserRightCE_Form.aspx?key=' + encodeURIComponent(b.value); }
</script>
</form>
</body>
</html>
