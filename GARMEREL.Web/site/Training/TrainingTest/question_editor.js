// 试题编辑器: 按页面右侧说明的文本格式录入试题 (每题空一行; 首行题目, 其后每行一个选项; 答案：/注释：/分数: 行), 转成 QueObj 数组提交
// 题型: 试卷明细 (ADOTKS_ExamDetail.GetQuestionsByExamId) 给出的题型编号 -> 题型说明 (QuestionTypes_Discription)
var QT = { '1': '单选题', '2': '多选题', '3': '问答题', '4': '判断题', '5': '排序题', '6': '填空题', '7': '综合题', '8': 'B型题', '9': '三项选择题' };
var ques = [];
function queObj(qtId, title, o1, o2, o3, o4, o5, o6, o7, o8, o9, o10, answer, dis, id, fen) {
  this.Id = id; this.Type = QT[qtId] || qtId; this.Title = [title]; this.Answer = answer == null ? [] : [answer]; this.Dis = dis || '';
  this.Score = fen ? String(fen) : null; this.Option = [o1, o2, o3, o4, o5, o6, o7, o8, o9, o10].filter(function (o) { return o != null && o !== ''; });
}
function toText(list) {
  return list.map(function (q) { return q.Title[0] + '\n' + q.Option.join('\n') + (q.Option.length ? '\n' : '') + (q.Answer.length ? '答案：' + q.Answer[0] + '\n' : '') + (q.Dis ? '注释：' + q.Dis + '\n' : '') + (q.Score ? '分数:' + q.Score + '\n' : ''); }).join('\n').replace(/\n+$/, '');
}
function parseQuestions(text, type) {
  var list = [];
  text.replace(/\r/g, '').split(/\n\s*\n/).forEach(function (block) {
    var lines = block.split('\n').map(function (l) { return l.trim(); }).filter(function (l) { return l; });
    if (!lines.length) return;
    var q = { Id: '', Type: type, Dis: '', Title: [lines[0]], Answer: [], Option: [] };
    lines.slice(1).forEach(function (l) {
      var m = /^(答案|注释|分数)[：:]\s*(.*)$/.exec(l);
      if (!m) q.Option.push(l); else if (m[1] == '答案') q.Answer = [m[2]]; else if (m[1] == '注释') q.Dis = m[2]; else q.Score = m[2];
    });
    list.push(q);
  });
  return list;
}
// 判断题按说明写 答案：A (第一个选项) 或 B (第二个); 考试和练习拿作答比的是 对/错, 所以存 对/错
function judgeAnswers(list) { list.forEach(function (q) { if (q.Type == '判断题') q.Answer = q.Answer.map(function (a) { return { A: '对', B: '错' }[a.toUpperCase()] || a; }); }); return list; }
function postForm(url, data, done) {
  var x = new XMLHttpRequest(), body = [];
  for (var k in data) body.push(k + '=' + encodeURIComponent(data[k]));
  x.open('POST', url, true); x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
  x.onload = function () { done(JSON.parse(x.responseText)); }; x.send(body.join('&'));
}
function $(sel) { return { html: function (h) { var t = document.getElementById('questionText'); if (t && !t.value) t.value = toText(ques); } }; }
function getHtmlByQuestionsList(list) { return ''; }
