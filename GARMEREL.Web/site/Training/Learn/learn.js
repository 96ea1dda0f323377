// Learning pages (LearnPC, Learn_Fen, LearnMoblie, ...): play the course's parts and keep the learning timer going.
// The pages' code writes calls to these functions (flvurl.push, playload, showHtml, NewstartLearn.VideoTo, Getjindu, OnType, openexam).
var flvurl = [];
function $(s) {
  var e = typeof s == 'string' ? (s.charAt(0) == '#' ? document.getElementById(s.substring(1)) : document.querySelector(s)) : (s && !s.nodeType && s[0] !== undefined ? s[0] : s);
  return { 0: e, show: function () { if (e) e.style.display = ''; }, hide: function () { if (e) e.style.display = 'none'; },
    html: function (h) { if (e) e.innerHTML = h; }, prepend: function (h) { if (e) e.insertAdjacentHTML('afterbegin', h); },
    load: function (u) { if (e) loadHtml(e.id, u); } };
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
  if (window.onPart) onPart(window.learnPid);
}
// a: the part's link (its id is the part id), i: index into flvurl
function playload(a, i) { a = $(a)[0]; play(flvurl[parseInt(i, 10)], a ? a.id : ''); return false; }
function showHtml(a, url) {
  var v = document.getElementById('video'), h = document.getElementById('scormHtml');
  if (v) v.style.display = 'none';
  if (h) { h.style.display = ''; h.src = url; }
  window.learnPid = a.id;
  if (window.onPart) onPart(window.learnPid);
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
function DownFile(id, name) { location.href = '/Mall/Download_recording.ashx?action=OrdinaryDown&status=1&Shares_SaId=' + encodeURIComponent(id) + '&Shares_FileName=' + encodeURIComponent(name); }
// 笔记 (notes.ashx): getnotes 答一段脚本, 把这一节的笔记写进 #notesMain; save 记下 #notesText 和视频播放到的秒数
function loadNotes() {
  if (window.learnPid) learnGet('/Training/Learn/notes.ashx?action=getnotes&pid=' + encodeURIComponent(learnPid), function (t) { eval(t); });
}
function saveNote(key) {
  var t = document.getElementById('notesText'), v = document.getElementById('video');
  if (t.value == '' || !window.learnPid) return;
  learnGet('/Training/Learn/notes.ashx?action=save&Key=' + encodeURIComponent(key) + '&pid=' + encodeURIComponent(learnPid) + '&Time=' + Math.floor(v ? v.currentTime : 0) + '&Text=' + encodeURIComponent(t.value),
    function (r) { if (r == 'ok') { t.value = ''; loadNotes(); } else alert(r); });
}
// 播放到的时间 (CSStuTime.ashx): 打开时接着上次记下的时间播放, 暂停时和每分钟记下
function keepPlayTime(key) {
  var v = document.getElementById('video'), url = '/Training/Learn/CSStuTime.ashx?key=' + encodeURIComponent(key);
  if (!v) return;
  learnGet(url + '&action=get', function (t) {
    var s = parseInt(t, 10) || 0;
    if (s > 0) { if (v.readyState > 0) v.currentTime = s; else v.addEventListener('loadedmetadata', function () { v.currentTime = s; }, { once: true }); }
  });
  var save = function () { if (v.currentTime > 0) learnGet(url + '&action=set&time=' + Math.floor(v.currentTime)); };
  v.addEventListener('pause', save);
  setInterval(save, 60000);
}
