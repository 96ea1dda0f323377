<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.LearnPC" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%=csname %></title>
<script src="/Template/default/tpl.js"></script><script src="/Training/Learn/learn.js"></script></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <%-- IShidDown 有值时, 附件的“点击下载”经 Download_recording.ashx (DownFile, 记下载记录和次数) --%>
    <input type="hidden" id="IShidDown" runat="server" value="1" />
    <div class="learn_head"><h1 id="csname"><%=csname %></h1><%=downbutton %><div id="progress"></div></div>
    <div class="learn_main">
        <div class="learn_player"><video id="video" controls="controls" style="width:100%"></video><iframe id="scormHtml" style="display:none;width:100%;height:480px"></iframe></div>
        <div class="learn_side">
            <div id="chapters"></div>
            <div id="about"></div>
            <div id="shares"><%=html %></div>
            <div id="notes"><h3>笔记</h3><ul id="notesMain"></ul>
                <textarea id="notesText" rows="3" style="width:100%"></textarea><input type="button" value="保存笔记" onclick="saveNote(learnKey)" /></div>
            <div id="interacts"><h3>互动</h3><iframe id="interactsFrame" style="width:100%;height:300px" frameborder="0"></iframe></div>
        </div>
    </div>
    <input type="hidden" id="learnKey" value="<%=key %>" /><input type="hidden" id="userKey" value="<%=userkey %>" /><input type="hidden" id="faceId" value="<%=faceid %>" />
<script>
    var learnKey = '<%=key %>';
    // 播放一节时: 读这一节的笔记, 打开这一节的互动
    function onPart(pid) {
        loadNotes();
        document.getElementById('interactsFrame').src = '/Training/Learn/Learn_Interacts.aspx?Key=' + learnKey + '&pid=' + encodeURIComponent(pid);
    }
    loadHtml('chapters', '/Training/Learn/Learn_CustomGet.ashx?Code=Chapter&Key=' + learnKey);
    loadHtml('about', '/Training/Learn/Learn_CustomGet.ashx?Code=About&Key=' + learnKey);
    loadHtml('progress', '/Training/Learn/Learn_CustomGet.ashx?Code=Progress&Key=' + learnKey);
    learnGet('/Training/Learn/Learn_CustomGet.ashx?Code=Mvideo&Key=' + learnKey, function (t) {
        var i = t.indexOf('|'), f = /f: '([^']*)'/.exec(t);
        if (f && f[1]) play(f[1], t.substring(i + 1));
    });
    startTimer(learnKey);
    keepPlayTime(learnKey);
</script>
</form>
</body>
</html>
