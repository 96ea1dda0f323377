<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.ExamPlan.UserController.ExamSchedule_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>考试安排</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="Searchwhere">查询条件</label> <select id="Searchwhere" runat="server"></select>
    <label for="txt_Search">关键字</label> <input type="text" id="txt_Search" runat="server" />
    <asp:LinkButton ID="lbtSearch" runat="server" OnClick="lbtSearch_Click" Text="查询" />
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <p><input type="button" value="考试人员" onclick="planUsers()" /> (选中一个计划, 列出其考试人员和最好成绩)</p>
    <table class="grid"><tbody id="planUsers"></tbody></table>
    <%=cstable %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
<script type="text/javascript">
    // 计划的考试人员 (ExamPlan_UserList.ashx): 每人的最好成绩, 未考为 -1
    function planUsers() {
        var b = document.querySelector('input[name=checkbox]:checked'); if (!b) { alert('请先选择一行'); return; }
        var x = new XMLHttpRequest(); x.open('GET', '/Training/ExamPlan/ExamPlan_UserList.ashx?key=' + encodeURIComponent(b.value), true);
        x.onload = function () {
            var list = x.responseText ? JSON.parse(x.responseText) : [], html = '<tr><th>账号</th><th>姓名</th><th>成绩</th><th>是否通过</th></tr>';
            for (var i = 0; i < list.length; i++)
                html += '<tr><td>' + list[i].SiteUser.User_Account + '</td><td>' + list[i].SiteUser.User_Name + '</td><td>' + (list[i].Result_SumScore < 0 ? '未考' : list[i].Result_SumScore) + '</td><td>'
                    + (list[i].Result_SumScore < 0 ? '' : list[i].Result_IsThrough == 1 ? '通过' : '未通过') + '</td></tr>';
            document.getElementById('planUsers').innerHTML = html;
        };
        x.send();
    }
</script>
</body>
</html>
