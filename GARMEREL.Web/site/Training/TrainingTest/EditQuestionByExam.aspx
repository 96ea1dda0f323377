<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.TrainingTest.EditQuestionByExam" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>修改试题</title>
<script type="text/javascript" src="/Training/TrainingTest/question_editor.js"></script>

<script src="/Themes/Scripts/CreateContextJs.js" type="text/javascript"></script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <div id="errorCode" runat="server"></div>
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <p><label for="queType">新增试题的题型</label> <select id="queType"><option>单选题</option><option>多选题</option><option>问答题</option><option>判断题</option><option>排序题</option><option>填空题</option></select></p>
    <p><label for="questionText">试题 (格式见下方说明)</label></p>
    <textarea id="questionText" rows="20" cols="80"></textarea>
    <p><input type="button" value="保存" onclick="saveQuestions()" /> <span id="msg"></span></p>
    <div><%=rightPromptHtml %></div>
</form>
<script type="text/javascript">
var code = document.getElementById('errorCode').getAttribute('data');
if (code == '1') document.getElementById('msg').innerHTML = '试卷不存在';
if (code == '2') document.getElementById('msg').innerHTML = '试卷已有考试记录，不能修改试题';
<%=restore %>
function saveQuestions() {
  var list = parseQuestions(document.getElementById('questionText').value, document.getElementById('queType').value);
  list.forEach(function (q, i) { if (ques[i]) { q.Id = ques[i].Id; q.Type = ques[i].Type; } });
  var k = /[?&]exKey=([^&]*)/.exec(location.search);
  postForm('/Training/TrainingTest/SaveQuestionByEdit.ashx', { array: JSON.stringify(judgeAnswers(list)), pageType: '<%=pageType == "true" ? "true" : "false" %>', exKey: k ? decodeURIComponent(k[1]) : '' }, function (r) {
    if (r.success || r.error) document.getElementById('msg').innerHTML = r.success + ' ' + r.error;
    else location.href = '/Training/TrainingTest/ExaminationPaper_List.aspx';
  });
}
</script>
</body>
</html>
