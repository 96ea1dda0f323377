<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.QuesNaire.Questionnaire" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>问卷调查</title>
<script type="text/javascript">
    // 收集答案: 选择题按选项字母记 1, 文本题记答案文字; 提交给 ReplyQuestionnaire.ashx
    var optionNames = { A: "One", B: "Two", C: "Three", D: "Four", E: "Five", F: "Six", G: "Seven", H: "Eight", I: "Nine", J: "Ten" };
    function submitNaire() {
        var items = document.querySelectorAll("li.qustion"), arr = [];
        for (var i = 0; i < items.length; i++) {
            var o = { PRINOVIO_QueNaiDetail_QuestionsId: items[i].id }, answered = false;
            var inputs = items[i].querySelectorAll("input");
            for (var j = 0; j < inputs.length; j++) {
                if (inputs[j].checked) { o["Questions_Option" + optionNames[inputs[j].getAttribute("data")]] = 1; answered = true; }
            }
            var txt = items[i].querySelector("textarea");
            if (txt && txt.value) { o.Questions_As = txt.value; answered = true; }
            if (answered) arr.push(o);
        }
        var body = "array=" + encodeURIComponent(JSON.stringify(arr)) + "&hashKey=" + encodeURIComponent("<%= Request["HashKey"] %>")
            + "&UserName=" + encodeURIComponent(document.getElementById("stu_name").value)
            + "&QQ=" + encodeURIComponent(document.getElementById("QQ").value) + "&Phone=" + encodeURIComponent(document.getElementById("Phone").value);
        var x = new XMLHttpRequest();
        x.open("POST", "/Training/QuesNaire/ReplyQuestionnaire.ashx", true);
        x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        x.onload = function () { alert(x.responseText == "1" ? "提交成功, 谢谢参与" : "提交失败"); if (x.responseText == "1") window.close(); };
        x.send(body);
    }
    // 答卷人列表的 "查看" 带上 Left_id: 按 GetUserQuestionnaire.ashx 给出的这份答卷勾出各题的选项、填上文字
    window.onload = function () {
        var m = /[?&]Left_id=([^&]*)/.exec(location.search);
        if (!m) return;
        var x = new XMLHttpRequest();
        x.open("GET", "/Training/QuesNaire/GetUserQuestionnaire.ashx?Left_id=" + m[1], true);
        x.onload = function () {
            var list = x.responseText == "1" ? [] : JSON.parse(x.responseText);
            for (var i = 0; i < list.length; i++) {
                var d = list[i], li = document.getElementById(d.PRINOVIO_QueNaiDetail_QuestionsId);
                if (!li) continue;
                for (var k in optionNames) { var box = document.getElementById(d.PRINOVIO_QueNaiDetail_QuestionsId + "_" + k); if (box && d["Questions_Option" + optionNames[k]] == 1) box.checked = true; }
                var txt = li.querySelector("textarea"); if (txt) txt.value = d.Questions_As || "";
                document.getElementById("stu_name").value = d.PRINOVIO_QueNaiDetail_UserName;
            }
        };
        x.send();
    };
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h2 id="que_name" runat="server"></h2>
    <ul class="questions"><%= QuestionHtml %></ul>
    <p>姓名 <input type="text" id="stu_name" runat="server" /> 电话 <input type="text" id="Phone" runat="server" /> QQ <input type="text" id="QQ" runat="server" /></p>
    <a id="submitBtn" runat="server" href="javascript:submitNaire()"></a>
    <a id="linkClose" runat="server" href="javascript:window.close()"></a>
</form>
</body>
</html>
