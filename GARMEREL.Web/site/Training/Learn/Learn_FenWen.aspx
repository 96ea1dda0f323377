<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.Learn_FenWen" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%=csname %></title>
<script src="/Template/default/tpl.js"></script><script src="/Training/Learn/learn.js"></script></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h1 id="csname"><%=csname %></h1>
    <div class="learn_doc"><%=fastpath %></div>
    <div id="progress"></div>
    <div class="learn_files"><%=fileShares %></div>
    <div id="interacts"><h3>互动</h3><div id="interactsMain"></div>
        <textarea id="interactsText" rows="3" style="width:100%"></textarea><input type="button" value="发表" onclick="saveInteract()" /></div>
<script>
    var learnKey = '<%=Request.QueryString["Key"] %>';
    if (learnKey) { loadHtml('progress', '/Training/Learn/Learn_CustomGet.ashx?Code=Progress&Key=' + learnKey); startTimer(learnKey); }
    // 这门课的互动 (Learn_FilesInteracts.ashx): action=1 读取, action=0 发表 ct; 答 {code, data}, code 0 成功
    function interacts(action, ct) {
        learnGet('/Training/Learn/Learn_FilesInteracts.ashx?action=' + action + '&key=' + encodeURIComponent(learnKey) + (action == 0 ? '&ct=' + encodeURIComponent(ct) : ''), function (t) {
            var r = JSON.parse(t), m = document.getElementById('interactsMain');
            if (action == 1) m.innerHTML = r.code == 0 ? r.data : '暂无互动';
            else if (r.code == 0) { m.innerHTML = (m.innerHTML == '暂无互动' ? '' : m.innerHTML) + r.data; document.getElementById('interactsText').value = ''; }
            else alert(r.code == 3 ? '请先登录' : '发表失败');
        });
    }
    function saveInteract() { interacts(0, document.getElementById('interactsText').value); }
    if (learnKey) interacts(1);
</script>
</form>
</body>
</html>
