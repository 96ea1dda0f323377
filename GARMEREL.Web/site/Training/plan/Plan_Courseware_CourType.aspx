<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.plan.Plan_Courseware_CourType" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>课件分类</title>
<script type="text/javascript">
    // 点分类: 计划表单的课程选择框按分类 (key) 列出课件
    document.addEventListener("click", function (e) {
        var div = e.target.closest ? e.target.closest("li > div") : null;
        if (!div) return;
        var span = div.querySelector("span"), key = span ? span.innerHTML : "";
        var w = window.parent && window.parent.load ? window.parent : window;
        if (w.load) w.load("/Training/plan/GetCourseware.ashx?key=" + encodeURIComponent(key), "csPick");
    });
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <ul class="tree"><%= strHtml %></ul>
</form>
</body>
</html>
