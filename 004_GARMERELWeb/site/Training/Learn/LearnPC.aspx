<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.LearnPC" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%=csname %></title>
<script src="/Template/default/tpl.js"></script><script src="/Training/Learn/learn.js"></script></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <input type="hidden" id="IShidDown" runat="server" />
    <div class="learn_head"><h1 id="csname"><%=csname %></h1><%=downbutton %><div id="progress"></div></div>
    <div class="learn_main">
        <div class="learn_player"><video id="video" controls="controls" style="width:100%"></video><iframe id="scormHtml" style="display:none;width:100%;height:480px"></iframe></div>
        <div class="learn_side">
            <div id="chapters"></div>
            <div id="about"></div>
            <div id="shares"><%=html %></div>
            <div id="notes"></div>
        </div>
    </div>
    <input type="hidden" id="learnKey" value="<%=key %>" /><input type="hidden" id="userKey" value="<%=userkey %>" /><input type="hidden" id="faceId" value="<%=faceid %>" />
<script>
    var learnKey = '<%=key %>';
    loadHtml('chapters', '/Training/Learn/Learn_CustomGet.ashx?Code=Chapter&Key=' + learnKey);
    loadHtml('about', '/Training/Learn/Learn_CustomGet.ashx?Code=About&Key=' + learnKey);
    loadHtml('progress', '/Training/Learn/Learn_CustomGet.ashx?Code=Progress&Key=' + learnKey);
    learnGet('/Training/Learn/Learn_CustomGet.ashx?Code=Mvideo&Key=' + learnKey, function (t) {
        var i = t.indexOf('|'), f = /f: '([^']*)'/.exec(t);
        if (f && f[1]) play(f[1], t.substring(i + 1));
    });
    startTimer(learnKey);
</script>
</form>
</body>
</html>
