<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.DataStatistics.ExamPlan_PersonalData" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>考试计划个人成绩</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <%-- 打开方式: ExamPlan_PersonalData.aspx?EPkey=考试计划编号[&UserId=学员编号 (默认当前用户)] --%>
    <h3><%= ExamPlanName %> - <%= StudentName %></h3>
    <%= TableHtml %>
</form>
<script type="text/javascript">
    // 图表数据: 各试卷的 名称 / 总分 / 我的成绩 / 平均分 / 最高分 / 最低分
    var chartData = { exams: <%= string.IsNullOrEmpty(ExamName) ? "[]" : ExamName %>, sum: <%= string.IsNullOrEmpty(ExamScore) ? "[]" : ExamScore %>,
        mine: <%= string.IsNullOrEmpty(MyScore) ? "[]" : MyScore %>, avg: <%= string.IsNullOrEmpty(AvgScore) ? "[]" : AvgScore %>,
        max: <%= string.IsNullOrEmpty(MaxScore) ? "[]" : MaxScore %>, min: <%= string.IsNullOrEmpty(MinScore) ? "[]" : MinScore %> };
    // 数据统计缓存开启时 (学习设置 "数据统计"), 由 DataCaCheHtml.ashx 把本页 (按计划和学员) 存入缓存, 再打开时直接取缓存
    (function () {
        var x = new XMLHttpRequest();
        x.open('POST', '/Training/DataStatistics/DataCaCheHtml.ashx');
        x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
        x.send('action=ExamPlan_Personal&Param=' + encodeURIComponent('<%= HttpUtility.JavaScriptStringEncode(Request["EPkey"] ?? "") %>') + '&user=' + encodeURIComponent('<%= HttpUtility.JavaScriptStringEncode(userid) %>'));
    })();
</script>
</body>
</html>
