<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.TrainingTest.TrainingTest_AddQuestions" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>添加试题</title>
<script type="text/javascript" src="/Training/TrainingTest/question_editor.js"></script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <p><label for="queType">题型</label> <select id="queType"><option>单选题</option><option>多选题</option><option>问答题</option><option>判断题</option><option>排序题</option><option>填空题</option></select></p>
    <p><label for="questionText">试题 (格式见下方说明)</label></p>
    <textarea id="questionText" rows="20" cols="80"></textarea>
    <p><input type="button" value="生成试卷" onclick="saveQuestions()" /> <span id="msg"></span></p>
    <p>从题库选题: <label for="kW">关键字</label> <input type="text" id="kW" /> <label for="tY">课程分类</label> <select id="tY"><option value="">全部</option></select>
       <label for="rank">难度</label> <select id="rank"><option value="-1">不限</option><option value="0">简单</option><option value="1">一般</option><option value="2">困难</option></select>
       <input type="button" value="查询" onclick="bankPage(1)" /></p>
    <p>题型: <label><input type="radio" name="items_type" value="0" checked="checked" />不限</label><span id="bankTypes"></span>
       标签: <label><input type="radio" name="items_tag" value="-1" checked="checked" />不限</label><span id="bankTags"></span></p>
    <table><tbody id="bankList"></tbody></table>
    <div><%=rightPromptHtml %></div>
</form>
<script type="text/javascript">
var existing = <%=string.IsNullOrEmpty(resultObj) ? "[]" : resultObj %>;
document.getElementById('questionText').value = existing.map(function (q) { return q.Questions_Title + '\n' + q.questions_Options.filter(function (o) { return o; }).join('\n') + '\n答案：' + (q.Questions_Answer || ''); }).join('\n\n');
function saveQuestions() {
  var p = /[?&]pageType=1/.test(location.search), cs = /[?&]csKey=([^&]*)/.exec(location.search);
  var list = parseQuestions(document.getElementById('questionText').value, document.getElementById('queType').value);
  list.forEach(function (q) { var b = bank[q.Title[0]]; if (b) { q.Id = b.Id; q.Type = b.Type; } });
  postForm('/Training/TrainingTest/AddQuestions.ashx', { array: JSON.stringify(judgeAnswers(list)), pageType: p ? 'true' : 'false', exam_CsKey: cs ? decodeURIComponent(cs[1]) : '' }, function (r) {
    if (r.msg) document.getElementById('msg').innerHTML = r.msg + (r.emsg ? ' (' + r.emsg + ')' : '');
    else location.href = '/Training/TrainingTest/ExaminationPaper_Form.aspx?ExamKey=' + r.epId;
  });
}
// 题库 (GetQuestionList.ashx): aT=1 课程分类, 4 标签, 5 题型; 不带 aT 按条件分页查 (每页 10 题); aT=3 取整题 (kL = 试题编号).
// 加入的题按文本格式追加到上面, 保存时按题目认出它们, 沿用题库里的试题 (不再新建)
var bank = {};
function bankGet(q, done) { var x = new XMLHttpRequest(); x.open('GET', '/Training/TrainingTest/GetQuestionList.ashx?' + q, true); x.onload = function () { done(JSON.parse(x.responseText)); }; x.send(); }
function radio(name) { var r = document.querySelector('input[name=' + name + ']:checked'); return r ? r.value : ''; }
bankGet('aT=1', function (list) { list.forEach(function (t) { var o = document.createElement('option'); o.value = t.Value; o.text = t.Name; document.getElementById('tY').appendChild(o); }); });
bankGet('aT=5', function (h) { document.getElementById('bankTypes').innerHTML = h; });
bankGet('aT=4', function (h) { document.getElementById('bankTags').innerHTML = h; });
function bankPage(page) {
  bankGet('iD=' + page + '&kW=' + encodeURIComponent(document.getElementById('kW').value) + '&tY=' + encodeURIComponent(document.getElementById('tY').value) + '&rank=' + document.getElementById('rank').value
    + '&items_type=' + encodeURIComponent(radio('items_type')) + '&items_tag=' + encodeURIComponent(radio('items_tag')), function (r) {
    var html = '<tr><th>题目</th><th>题型</th><th>答案</th><th></th></tr>';
    r.list.forEach(function (q) { html += '<tr><td>' + q.Questions_Title + '</td><td>' + q.PRINOVIO_QuestionTypes.QuestionTypes_Name + '</td><td>' + (q.Questions_Answer || '') + '</td><td><a href="javascript:void(0)" onclick="addFromBank(\'' + q.Questions_Id + '\')">加入</a></td></tr>'; });
    html += '<tr><td colspan="4">第 ' + page + ' 页, 共 ' + r.pageCount + ' 页 ' + (page > 1 ? '<a href="javascript:void(0)" onclick="bankPage(' + (page - 1) + ')">上一页</a> ' : '')
      + (page < r.pageCount ? '<a href="javascript:void(0)" onclick="bankPage(' + (page + 1) + ')">下一页</a>' : '') + '</td></tr>';
    document.getElementById('bankList').innerHTML = html;
  });
}
function addFromBank(id) {
  bankGet('aT=3&kL=' + encodeURIComponent("'" + id + "'"), function (list) {
    list.forEach(function (q) {
      var o = q.Questions_Options, b = new queObj(q.Questions_QtId, q.Questions_Title, o[0], o[1], o[2], o[3], o[4], o[5], o[6], o[7], o[8], o[9], q.Questions_Answer, q.Questions_Discription, q.Questions_Id, q.Questions_DefaultScore);
      bank[b.Title[0]] = b;
      var t = document.getElementById('questionText');
      t.value = (t.value.replace(/\s+$/, '') ? t.value.replace(/\s+$/, '') + '\n\n' : '') + toText([b]);
    });
  });
}
</script>
</body>
</html>
