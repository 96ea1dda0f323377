<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Quick" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>快速入口</title>
<script type="text/javascript">
    // 成长图脚本写成 $(function(){ $('#id').highcharts({...}) }): 这里把职位按顺序列出, 当前职位标红
    function $(a) {
        if (typeof a == "function") { window.addEventListener("load", a); return; }
        var e = document.querySelector(a);
        return { highcharts: function (o) {
            var cats = o.xAxis.categories, data = o.series[0].data, h = "<p>" + o.title.text + "</p><ol>";
            for (var i = 0; i < cats.length; i++) h += "<li" + (data[i] && data[i].color ? " style=\"color:" + data[i].color + ";font-weight:bold\"" : "") + ">" + cats[i] + "</li>";
            if (e) e.innerHTML = h + "</ol>";
        } };
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p>我的学分: <%= xuefen %></p>
    <p><a href="/Training/Learn/Learn_List.aspx">我的课程</a> | <a href="/Training/ExamPlan/MyExamPlan_Manager.aspx">我的考试</a></p>
    <%= Plan %>
</form>
</body>
</html>
