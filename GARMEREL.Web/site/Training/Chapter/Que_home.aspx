<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Chapter.Que_home" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>题库练习</title>
<style>.clear{clear:both}.fl{float:left;margin-right:8px}.fr{float:right}.p_tit{list-style:none;margin:4px 0;padding:4px;border-bottom:1px solid #ddd;overflow:hidden}</style>
<script type="text/javascript">
    function go(url) { location.href = url; }
    function ctnode(id) { var d = document.getElementById(id); if (d) d.style.display = d.style.display == "none" ? "" : "none"; }
    function questionNum(ctid) { go("/Training/Chapter/ChapterList.aspx?action=chapter&id=" + encodeURIComponent(ctid)); }   // 章节练习
    function znxt(ctid) { go("/Training/Chapter/SmartQuestion.aspx?key=" + encodeURIComponent(ctid)); }                       // 智能出题
    function cishu(ctid) { go("/Training/Chapter/ChapterList.aspx?action=cishu&courtypename=" + encodeURIComponent(ctid)); }  // 错题回顾
    function Golianxi(examId) { go("/Training/Exam/ExamIntroduce.aspx?ExamKey=" + examId); }
    function getExamList(examId, name) { go("/Training/Exam/ExamIntroduce.aspx?ExamKey=" + examId); }
    function load(url) { var x = new XMLHttpRequest(); x.open("GET", url, true); x.onload = function () { document.getElementById("content").innerHTML = x.responseText; }; x.send(); }
    function customcharinfo(id) { load("/Training/Chapter/Que_home1.ashx?action=getcharpterplan&cp_id=" + encodeURIComponent(id)); } // 学习计划的章节
    function custominfo(id) { load("/Training/Chapter/Que_home.aspx?action=zdyks&key=" + encodeURIComponent(id)); }                 // 自定义考试的试卷
    function cthg() { load("/Training/Chapter/Que_home.aspx?action=cthg"); }                                                          // 错题回顾
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <ul class="menu">
        <li><a href="/Training/Chapter/Que_home.aspx">章节练习</a></li>
        <li><a href="javascript:cthg()">错题回顾</a></li>
        <li><a href="/Training/Chapter/SmartQuestion.aspx">智能出题</a></li>
        <li><a href="/Training/Chapter/ChapterList.aspx?action=scstlx">收藏试题</a></li>
        <%=CustomChar %><%=CustomExam %>
    </ul>
    <div id="content"><%=InitInfo() %></div>
</form>
</body>
</html>
