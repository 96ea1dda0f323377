<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.tiku.chapter" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title><%=titleStr %></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h3 id="title"><%=titleStr %></h3>
    <div id="ret"><%=retStr %></div>
    <script type="text/javascript">
        function go(q) { location.href = "/Training/Chapter/ChapterList.aspx?" + q; }
        function questionNum(name, id) { go("action=chapter&id=" + encodeURIComponent(id)); }
        function cishu(ctid) { go("action=cishu&courtypename=" + encodeURIComponent(ctid)); }
        function checkedValue(name) { var r = document.querySelector("input[name='" + name + "']:checked"); return r ? r.value : ""; }
        function znxt() { go("action=znct&plan_type=" + encodeURIComponent(checkedValue("plan_type")) + "&items_type=" + checkedValue("items_type") + "&rank=" + checkedValue("rank") + "&queNum=" + encodeURIComponent(document.getElementById("queNum").value || "10")); }
        function Golianxi(examId) { location.href = "/Training/Exam/ExamIntroduce.aspx?ExamKey=" + examId; }
        function getExamList(examId, name) { location.href = "/Training/Exam/ExamIntroduce.aspx?ExamKey=" + examId; }
    </script>
</form>
</body>
</html>
