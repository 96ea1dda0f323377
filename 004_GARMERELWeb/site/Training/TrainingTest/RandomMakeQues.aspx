<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.TrainingTest.RandomMakeQues" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title>
<script type="text/javascript">
var picked = '';
function pick(e) { var d = e.target.closest('div'); if (!d) return; picked = d.querySelector('span').textContent; document.getElementById('pickedName').innerHTML = d.querySelector('label').textContent; }
// 一条规则: 所选知识点、题型抽 n 题, 这些题共占试卷总分 (ExamRandom_Proportion, 每题分 = 总分 / 题数)
function createRandom() {
  var n = parseInt(document.getElementById('queCount').value, 10) || 0, rule = [{ ExamRandom_TypeId: picked, ExamRandom_QueCount: n, ExamRandom_Proportion: parseInt(document.getElementById('sumScore').value, 10) || 0, ExamRandom_Lv: 0, ExamRandom_QtId: parseInt(document.getElementById('qt').value, 10) }];
  var x = new XMLHttpRequest(); x.open('POST', '/Training/TrainingTest/CreateRandomExam.ashx', true); x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
  x.onload = function () { var r = JSON.parse(x.responseText); if (r.success) document.getElementById('msg').innerHTML = r.success; else location.href = '/Training/TrainingTest/ExaminationPaper_Form.aspx?ExamKey=' + r.examID; };
  x.send('array=' + encodeURIComponent(JSON.stringify(rule)) + '&sS=' + encodeURIComponent(document.getElementById('sumScore').value) + '&sC=' + n + '&biliArr=&norepeatArr=&isAppear=0');
}
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p>知识点 (点选): <span id="pickedName"></span></p>
    <ul id="typeTree" onclick="pick(event)"><%=strHtml %></ul>
    <p>标签 <%=tag_html %></p>
    <p>题型 <select id="qt"><option value="1">单选题</option><option value="2">多选题</option><option value="3">问答题</option><option value="4">判断题</option><option value="6">填空题</option><option value="7">综合题</option></select>
       题数 <input type="text" id="queCount" value="10" /> 总分 <input type="text" id="sumScore" value="100" />
       <input type="button" value="生成随机试卷" onclick="createRandom()" /> <span id="msg"></span></p>
    <div id="IsShow" runat="server"></div>
    <input type="text" id="scale" runat="server" />
    <input type="text" id="scale_value" runat="server" />
    <input type="text" id="fixation" runat="server" />
    <input type="text" id="fixation_bj" runat="server" />
    <input type="text" id="fixation_value" runat="server" />
    <input type="radio" id="okay" runat="server" />
    <input type="radio" id="nook" runat="server" />
</form>
</body>
</html>
