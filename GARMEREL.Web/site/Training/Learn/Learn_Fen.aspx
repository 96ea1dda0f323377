<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.Learn_Fen" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%=csname %></title>
<script src="/Template/default/tpl.js"></script><script src="/Training/Learn/learn.js"></script></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h1 id="csname"><%=csname %></h1>
    <div class="learn_player"><video id="video" controls="controls" style="width:100%"></video><iframe id="scormHtml" style="display:none;width:100%;height:480px"></iframe></div>
    <div id="progress"></div>
    <ul id="parts"><%=ziyuan %></ul>
<script>
    var learnKey = '<%=Request.QueryString["Key"] %>';
    <%=varstring %>
    if (flvurl.length > 0) { var first = document.querySelector('#parts a'); playload(first, 0); }
    else { var h = document.querySelector('#parts a[data]'); if (h) showHtml(h, h.getAttribute('data')); }
    if (learnKey) { loadHtml('progress', '/Training/Learn/Learn_CustomGet.ashx?Code=Progress&Key=' + learnKey); startTimer(learnKey); }
</script>
</form>
</body>
</html>
