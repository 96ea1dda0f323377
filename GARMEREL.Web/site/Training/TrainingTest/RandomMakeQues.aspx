<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.TrainingTest.RandomMakeQues" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>随机组卷</title>
<script type="text/javascript">
var picked = '';
function pick(e) { var d = e.target.closest('div'); if (!d) return; picked = d.querySelector('span').textContent; document.getElementById('pickedName').textContent = d.querySelector('label').textContent; }
// 随机出题规则 (学习设置 "随机出题规则" 开启时显示并生效): 内容比例, 固定标签的题数, 超纲题, 不重复出题的标签
function v(id) { return document.getElementById(id).value; }
function ruleFields() {
  var tags = document.querySelectorAll('.classtag:checked'), t = [];
  for (var i = 0; i < tags.length; i++) t.push(tags[i].value);
  return '&biliArr=' + encodeURIComponent(JSON.stringify([{ ExamRandomRule_Scale: v('scale'), ExamRandomRule_ScaleValue: v('scale_value'), ExamRandomRule_Fixation: v('fixation'), ExamRandomRule_FixRelation: v('fixation_bj'), ExamRandomRule_FixationValue: v('fixation_value') || '0' }]))
    + '&norepeatArr=' + encodeURIComponent(t.join(',')) + '&isAppear=' + (document.getElementById('okay').checked ? '1' : '');
}
// 一条规则: 所选知识点、题型抽 n 题, 这些题共占试卷总分 (ExamRandom_Proportion, 每题分 = 总分 / 题数)
function createRandom() {
  var n = parseInt(document.getElementById('queCount').value, 10) || 0, rule = [{ ExamRandom_TypeId: picked, ExamRandom_QueCount: n, ExamRandom_Proportion: parseInt(document.getElementById('sumScore').value, 10) || 0, ExamRandom_Lv: 0, ExamRandom_QtId: parseInt(document.getElementById('qt').value, 10) }];
  var x = new XMLHttpRequest(); x.open('POST', '/Training/TrainingTest/CreateRandomExam.ashx', true); x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
  x.onload = function () { var r = JSON.parse(x.responseText); if (r.success) document.getElementById('msg').innerHTML = r.success; else location.href = '/Training/TrainingTest/ExaminationPaper_Form.aspx?ExamKey=' + r.examID; };
  x.send('array=' + encodeURIComponent(JSON.stringify(rule)) + '&sS=' + encodeURIComponent(document.getElementById('sumScore').value) + '&sC=' + n + ruleFields());
}
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p>知识点 (点选): <span id="pickedName"></span></p>
    <ul id="typeTree" onclick="pick(event)"><%=strHtml %></ul>
    <p><label for="qt">题型</label> <select id="qt"><option value="1">单选题</option><option value="2">多选题</option><option value="3">问答题</option><option value="4">判断题</option><option value="6">填空题</option><option value="7">综合题</option></select>
       <label for="queCount">题数</label> <input type="text" id="queCount" value="10" /> <label for="sumScore">总分</label> <input type="text" id="sumScore" value="100" />
       <input type="button" value="生成随机试卷" onclick="createRandom()" /> <span id="msg"></span></p>
    <div id="IsShow" runat="server">
    <p>随机出题规则</p>
    <p><label for="scale">内容比例的标签 (标签1:标签2)</label> <input type="text" id="scale" runat="server" /> <label for="scale_value">比例 (如 2:1)</label> <input type="text" id="scale_value" runat="server" /></p>
    <p><label for="fixation">固定出题的标签</label> <input type="text" id="fixation" runat="server" /> <label for="fixation_bj">题数关系 (&gt;, &gt;=, &lt;, &lt;=)</label> <input type="text" id="fixation_bj" runat="server" />
       <label for="fixation_value">题数</label> <input type="text" id="fixation_value" runat="server" value="0" /></p>
    <p>超纲题: <input type="radio" id="okay" name="isAppear" runat="server" /><label for="okay">出</label> <input type="radio" id="nook" name="isAppear" runat="server" checked="true" /><label for="nook">不出</label></p>
    <p>不重复出题的标签: <%=tag_html %></p>
    </div>
</form>
</body>
</html>
