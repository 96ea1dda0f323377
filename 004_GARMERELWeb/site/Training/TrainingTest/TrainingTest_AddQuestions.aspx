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
    <div><%=rightPromptHtml %></div>
</form>
<script type="text/javascript">
var existing = <%=string.IsNullOrEmpty(resultObj) ? "[]" : resultObj %>;
document.getElementById('questionText').value = existing.map(function (q) { return q.Questions_Title + '\n' + q.questions_Options.filter(function (o) { return o; }).join('\n') + '\n答案：' + (q.Questions_Answer || ''); }).join('\n\n');
function saveQuestions() {
  var p = /[?&]pageType=1/.test(location.search), cs = /[?&]csKey=([^&]*)/.exec(location.search);
  var list = parseQuestions(document.getElementById('questionText').value, document.getElementById('queType').value);
  postForm('/Training/TrainingTest/AddQuestions.ashx', { array: JSON.stringify(list), pageType: p ? 'true' : 'false', exam_CsKey: cs ? decodeURIComponent(cs[1]) : '' }, function (r) {
    if (r.msg) document.getElementById('msg').innerHTML = r.msg + (r.emsg ? ' (' + r.emsg + ')' : '');
    else location.href = '/Training/TrainingTest/ExaminationPaper_Form.aspx?ExamKey=' + r.epId;
  });
}
</script>
</body>
</html>
