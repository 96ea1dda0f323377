<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.Learn_Custom" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%=csname %></title>
<script src="/Template/default/tpl.js"></script><script src="/Training/Learn/learn.js"></script></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h1 id="csname"><%=csname %></h1>
    <div class="learn_player"><video id="video" controls="controls" style="width:100%"></video><iframe id="scormHtml" style="display:none;width:100%;height:480px"></iframe></div>
    <div id="progress"></div><div id="chapters"></div><div id="about"></div>
<script>
    // 学习模式的布局 (Learning_DataJson); 各块的内容来自 Learn_CustomGet.ashx
    var layout = "<%=json %>", learnKey = '<%=Request.QueryString["Key"] %>';
    if (learnKey) {
        loadHtml('chapters', '/Training/Learn/Learn_CustomGet.ashx?Code=Chapter&Key=' + learnKey);
        loadHtml('about', '/Training/Learn/Learn_CustomGet.ashx?Code=About&Key=' + learnKey);
        loadHtml('progress', '/Training/Learn/Learn_CustomGet.ashx?Code=Progress&Key=' + learnKey);
        learnGet('/Training/Learn/Learn_CustomGet.ashx?Code=Mvideo&Key=' + learnKey, function (t) { var f = /f: '([^']*)'/.exec(t); if (f && f[1]) play(f[1], t.substring(t.indexOf('|') + 1)); });
        startTimer(learnKey);
    }
</script>
</form>
</body>
</html>
