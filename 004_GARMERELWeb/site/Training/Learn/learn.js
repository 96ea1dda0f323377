// Learning pages (LearnPC, Learn_Fen, LearnMoblie, ...): play the course's parts and keep the learning timer going.
// The pages' code writes calls to these functions (flvurl.push, playload, showHtml, NewstartLearn.VideoTo, Getjindu, OnType, openexam).
var flvurl = [];
function $(s) {
  var e = typeof s == 'string' ? (s.charAt(0) == '#' ? document.getElementById(s.substring(1)) : document.querySelector(s)) : (s && !s.nodeType && s[0] !== undefined ? s[0] : s);
  return { 0: e, show: function () { if (e) e.style.display = ''; }, hide: function () { if (e) e.style.display = 'none'; },
    html: function (h) { if (e) e.innerHTML = h; }, load: function (u) { if (e) loadHtml(e.id, u); } };
}
function learnGet(url, done) {
  var x = new XMLHttpRequest();
  x.open('GET', url, true);
  x.onload = function () { if (done) done(x.responseText); };
  x.send();
}
function play(src, pid) {
  var v = document.getElementById('video'), h = document.getElementById('scormHtml');
  if (h) h.style.display = 'none';
  if (v) { v.style.display = ''; v.src = src; }
  window.learnPid = pid || '';
}
// a: the part's link (its id is the part id), i: index into flvurl
function playload(a, i) { a = $(a)[0]; play(flvurl[parseInt(i, 10)], a ? a.id : ''); return false; }
function showHtml(a, url) {
  var v = document.getElementById('video'), h = document.getElementById('scormHtml');
  if (v) v.style.display = 'none';
  if (h) { h.style.display = ''; h.src = url; }
  window.learnPid = a.id;
}
var NewstartLearn = { VideoTo: function (o, pid) { play(o.f, pid); } };
// 学习计时: 打开时开始, 每分钟记一次学习时间 (Interacts.ashx 按两次请求的间隔计入学习进度)
function startTimer(key) {
  var url = '/Training/Learn/Interacts.ashx?t=1&Key=' + encodeURIComponent(key);
  learnGet(url);
  setInterval(function () {
    learnGet(url + '&_=' + new Date().getTime());
    var n = document.getElementById('progress');
    if (n) loadHtml('progress', '/Training/Learn/Learn_CustomGet.ashx?Code=Progress&Key=' + encodeURIComponent(key));
  }, 60000);
}
function Getjindu(uid, planid) { loadHtml('JD_' + planid, '/Training/GetJindu.ashx?userid=' + encodeURIComponent(uid) + '&Planid=' + encodeURIComponent(planid)); }
function OnType(id) { loadHtml('courselist', 'Learn_ListMoblie.aspx?action=courselist&typeid=' + encodeURIComponent(id)); }
function openexam(csid) { location.href = '/Training/ExamPlan/mobile_examtask.aspx'; }
function DownFile(id, name) { location.href = '/Mall/Download_recording.ashx?status=1&Shares_SaId=' + encodeURIComponent(id) + '&Shares_FileName=' + encodeURIComponent(name); }
