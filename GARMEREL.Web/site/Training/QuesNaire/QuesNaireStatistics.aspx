<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.QuesNaire.QuesNaireStatistics" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>问卷统计</title>
<script type="text/javascript">
    // 选项的选择人数 / 总人数 与百分比
    function getprogress(count, sum) {
        var p = sum > 0 ? Math.round(count * 100 / sum) : 0;
        document.write('<span class="progress" style="display:inline-block;width:120px;background:#eee"><span style="display:inline-block;width:' + p + '%;background:#5c87b2">&nbsp;</span></span> ' + count + '/' + sum + ' (' + p + '%)');
    }
    // 文本题: 点击查看答案 (LoadTxtDetail.ashx 分页读取)
    document.addEventListener("click", function (e) {
        var a = e.target;
        if (a.className == "txtInfo") { var box = a.parentNode.nextSibling; box.style.display = box.style.display == "none" ? "" : "none"; if (box.style.display == "") box.querySelector(".downPage").click(); }
        if (a.className == "downPage") {
            var idx = parseInt(a.getAttribute("currIndex")), sum = parseInt(a.getAttribute("sumCount"));
            if (idx > sum) return;
            var x = new XMLHttpRequest();
            x.open("GET", "/Training/QuesNaire/LoadTxtDetail.ashx?currIndex=" + idx + "&sumCount=" + sum + "&qKey=" + a.getAttribute("qKey"), true);
            x.onload = function () { if (x.responseText != "-2") a.parentNode.previousSibling.innerHTML += x.responseText; a.setAttribute("currIndex", idx + 1); };
            x.send();
        }
    });
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h2 id="que_name" runat="server"></h2>
    <ul class="questions"><%= QuestionHtml %></ul>
</form>
</body>
</html>
