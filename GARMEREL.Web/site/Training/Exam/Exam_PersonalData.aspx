<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.Exam_PersonalData" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>个人考试分析</title>
<script type="text/javascript">
    // 各分类: 名称, 以往正确率(%), 本次正确率(%)
    var typeNames = [<%= typename %>], oldAccuracy = [<%= oldtypeaccout %>], newAccuracy = [<%= newtypecount %>];
    // 分数段 (0-10 ... 91-100): 平均分与本人分数的位置
    var avgSeries = <%= string.IsNullOrEmpty(avgstr) ? "[]" : avgstr %>, scoreSeries = <%= string.IsNullOrEmpty(scorestr) ? "[]" : scorestr %>;
    window.onload = function () {
        var h = "";
        for (var i = 0; i < typeNames.length; i++) h += "<tr><td>" + typeNames[i] + "</td><td>" + oldAccuracy[i] + "%</td><td>" + newAccuracy[i] + "%</td></tr>";
        document.getElementById("typeRows").innerHTML = h;
    };
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h3><%= ExamName %></h3>
    <p>姓名: <%= UserName %> 学号: <%= UserCode %> 得分: <%= UserScroe %> / <%= ExamAllScroe %> 正确率: <%= Result_Accuracy %>
       题数: <%= QueCount %> 答对: <%= RightCount %></p>
    <p>分数段人数</p>
    <table class="grid">
        <tr><th>0-10</th><th>11-20</th><th>21-30</th><th>31-40</th><th>41-50</th><th>51-60</th><th>61-70</th><th>71-80</th><th>81-90</th><th>91-100</th></tr>
        <tr><td><%= one %></td><td><%= two %></td><td><%= three %></td><td><%= four %></td><td><%= five %></td><td><%= six %></td><td><%= seven %></td><td><%= eight %></td><td><%= nine %></td><td><%= ten %></td></tr>
    </table>
    <p>分类正确率</p>
    <table class="grid"><thead><tr><th>分类</th><th>以往</th><th>本次</th></tr></thead><tbody id="typeRows"></tbody></table>
    <p>答题明细</p>
    <%= TableHtml %>
</form>
</body>
</html>
