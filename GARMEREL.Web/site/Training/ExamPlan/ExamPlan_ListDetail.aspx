<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.ExamPlan.ExamPlan_ListDetail" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>考试计划的试卷</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <p>选中的试卷: <input type="button" value="正在考试人数" onclick="examCount()" /> <input type="button" value="应考人员" onclick="examUsers(0)" />
       <input type="button" value="正在考试人员" onclick="examUsers(1)" /> <input type="button" value="今日交卷人员" onclick="examUsers(2)" /> <span id="examCount"></span></p>
    <table class="grid"><tbody id="examUsers"></tbody></table>
    <%=TableHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
<script type="text/javascript">
    // 本计划 (epid) 中选中试卷的考试情况: 正在考试 (答卷状态 1) 的人数 (GetExamUser.ashx);
    // 人员 (NewGetExamPlanUserList.ashx): 0 应考, 1 今天开考还在考的, 2 今天已交卷 (答卷状态 0) 的, 6 某人在本计划这份试卷上的答卷
    var epid = '<%= HttpUtility.JavaScriptStringEncode(Request["epid"] ?? "") %>';
    function selectedKey() { var b = document.querySelector('input[name=checkbox]:checked'); if (!b) { alert('请先选择一行'); return null; } return b.value; }
    function get(url, done) { var x = new XMLHttpRequest(); x.open('GET', url, true); x.onload = function () { done(x.responseText); }; x.send(); }
    function examCount() {
        var k = selectedKey(); if (!k) return;
        get('/Training/ExamCompet/GetExamUser.ashx?action=eunum&key=' + encodeURIComponent(k) + '&epk=' + encodeURIComponent(epid), function (r) { document.getElementById('examCount').innerHTML = '正在考试人数: ' + r; });
    }
    function examUsers(status) {
        var k = selectedKey(); if (!k) return;
        get('/Training/ExamPlan/NewGetExamPlanUserList.ashx?status=' + status + '&key=' + encodeURIComponent(epid) + '&examid=' + encodeURIComponent(k), function (r) {
            var list = r ? JSON.parse(r) : [], html = '<tr><th>账号</th><th>姓名</th><th>考试记录</th></tr>';
            for (var i = 0; i < list.length; i++)
                html += '<tr><td>' + list[i].User_Account + '</td><td>' + list[i].User_Name + '</td><td id="rs_' + list[i].User_ID + '"><a href="javascript:void(0)" onclick="userResults(\'' + k + '\',\'' + list[i].User_ID + '\')">查看</a></td></tr>';
            document.getElementById('examUsers').innerHTML = html;
        });
    }
    function userResults(examid, userid) {
        get('/Training/ExamPlan/NewGetExamPlanUserList.ashx?status=6&key=' + encodeURIComponent(epid) + '&examid=' + encodeURIComponent(examid) + '&userid=' + encodeURIComponent(userid), function (r) {
            var list = JSON.parse(r), html = '';
            for (var i = 0; i < list.length; i++)
                html += '<a href="/Training/Exam/ResultExam.aspx?HashKey=' + list[i].Result_Id + '" target="_blank">' + (list[i].Result_State == 0 ? list[i].Result_SumScore + '分' : '考试中') + '</a> ';
            document.getElementById('rs_' + userid).innerHTML = html || '无';
        });
    }
</script>
</body>
</html>
