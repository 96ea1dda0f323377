<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.TrainingTest.ExaminationPaper_List" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>试卷管理</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="ddlSelect">试卷类别</label> <asp:DropDownList ID="ddlSelect" runat="server" OnSelectedIndexChanged="ddlSelect_SelectedIndexChanged" AutoPostBack="true" />
    <a href="/Training/TrainingTest/TrainingTest_AddQuestions.aspx">手动组卷</a>
    <a href="/Training/TrainingTest/RandomMakeQues.aspx">随机组卷</a>
    <p>选中的试卷: <label for="examType">知识点</label> <select id="examType"></select> <input type="button" value="设置知识点" onclick="setType()" />
       <input type="button" value="删除" onclick="delExam()" /> <span id="msg"></span></p>
    <%=TableHtml %>
    <script src="/Themes/Scripts/CreateContextJs.js" type="text/javascript"></script>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
<script type="text/javascript">
    function checkedKeys() { var a = [], b = document.querySelectorAll('input[name=checkbox]:checked'); for (var i = 0; i < b.length; i++) a.push(b[i].value); if (a.length == 0) alert('请先选择一行'); return a; }
    function get(url, done) { var x = new XMLHttpRequest(); x.open('GET', url, true); x.onload = function () { done(x.responseText); }; x.send(); }
    // 知识点 = 课程分类 (GETSETExamType.ashx?action=gettype 给出选项); 设置知识点: 选中试卷的试题都归到该分类 (action=uptype), 章节练习和随机组卷按它取题
    get('/Training/TrainingTest/GETSETExamType.ashx?action=gettype', function (r) { document.getElementById('examType').innerHTML = r; });
    function setType() {
        var keys = checkedKeys(), t = document.getElementById('examType').value, n = 0;
        for (var i = 0; i < keys.length; i++)
            get('/Training/TrainingTest/GETSETExamType.ashx?action=uptype&typeid=' + encodeURIComponent(t) + '&examid=' + encodeURIComponent(keys[i]), function (r) {
                if (++n == keys.length) document.getElementById('msg').innerHTML = '设置成功';
            });
    }
    // 删除试卷 (DeleteExamInfo.ashx, ct=1): 先查 (action=ck), 已有考试记录或试题的试卷确认后连同其考试记录、只属于它的试题一并删除 (action=del)
    function delExam() {
        var keys = checkedKeys().join(','); if (!keys) return;
        get('/Training/Exam/DeleteExamInfo.ashx?action=ck&ct=1&pV=' + encodeURIComponent(keys), function (r) {
            if (r != '0' && !confirm('选中的试卷已有考试记录或试题, 将一并删除, 确定删除?')) return;
            get('/Training/Exam/DeleteExamInfo.ashx?action=del&ct=1&pV=' + encodeURIComponent(keys), function () { location.reload(); });
        });
    }
</script>
</body>
</html>
