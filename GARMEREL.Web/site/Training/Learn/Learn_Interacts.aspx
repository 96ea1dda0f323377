<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.Learn_Interacts" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>互动</title>
<script type="text/javascript">
    // 课件 Key, 章节 pid: 读 GetInteracts.ashx 的互动, 发言交给 Interacts.ashx
    var q = new URLSearchParams(location.search), key = q.get("Key") || q.get("key") || "", pid = q.get("pid") || "";
    function esc(s){return String(s||'').replace(/&/g,'&amp;').replace(/</g,'&lt;');}
    function loadList() {
        var x = new XMLHttpRequest();
        x.open("GET", "/Training/Learn/GetInteracts.ashx?action=Interacts&key=" + encodeURIComponent(key) + "&pid=" + encodeURIComponent(pid));
        x.onload = function () {
            var list = [], html = "";
            try { list = JSON.parse(x.responseText) || []; } catch (e) { }
            for (var i = 0; i < list.length; i++)
                html += "<p>" + esc(list[i].Interacts_AnswerName) + (list[i].Interacts_ToAnswerName ? " [对 " + esc(list[i].Interacts_ToAnswerName) + " 说]" : "") + "：" + esc(list[i].Shares_AnswerContext) + "</p>";
            document.getElementById("interMain").innerHTML = html || "暂无互动";
        };
        x.send();
    }
    function send() {
        var t = document.getElementById("ChartText").value;
        if (t == "") return;
        var x = new XMLHttpRequest();
        x.open("GET", "/Training/Learn/Interacts.ashx?Key=" + encodeURIComponent(key) + "&pid=" + encodeURIComponent(pid) + "&Time=0&ChartText=" + encodeURIComponent(t));
        x.onload = function () { document.getElementById("ChartText").value = ""; loadList(); };
        x.send();
    }
    window.onload = loadList;
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <div id="interMain"></div>
    <p><%= username %>：<input type="text" id="ChartText" /> <input type="button" value="发送" onclick="send()" /></p>
</form>
</body>
</html>
