<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.QuesNaire.AddQuestionnaire" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>新建问卷</title>
<script type="text/javascript">
    // 问卷编辑器: 每题 题型/题目/选项 (一行一个), 生成后交给 AddQuestions.ashx (pageType=true 生成问卷), 再去命名
    function addRow() {
        var tpl = document.getElementById("tpl").innerHTML, div = document.createElement("div");
        div.className = "que"; div.innerHTML = tpl; document.getElementById("ques").appendChild(div);
    }
    function build() {
        var rows = document.querySelectorAll("#ques .que"), arr = [];
        for (var i = 0; i < rows.length; i++) {
            var title = rows[i].querySelector(".title").value;
            if (!title) continue;
            var opts = rows[i].querySelector(".options").value.split("\n").filter(function (s) { return s.trim() != ""; });
            arr.push({ Id: "", Type: rows[i].querySelector(".type").value, Score: "0", Dis: "", Title: [title], Answer: [""], Option: opts });
        }
        if (arr.length == 0) { alert("请至少填写一道题"); return; }
        var x = new XMLHttpRequest();
        x.open("POST", "/Training/TrainingTest/AddQuestions.ashx", true);
        x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        x.onload = function () {
            var r = JSON.parse(x.responseText);
            if (r.msg) { alert(r.msg); return; }
            window.location.href = "/Training/QuesNaire/Questionnaire_Form.aspx?ExamKey=" + r.epId;
        };
        x.send("pageType=true&array=" + encodeURIComponent(JSON.stringify(arr)));
    }
</script>
</head>
<body onload="addRow()">
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <script type="text/html" id="tpl">
        <label>题型 <select class="type"><option value="单选题">单选题</option><option value="多选题">多选题</option><option value="问答题">文本题</option></select></label>
        <label>题目 <input type="text" class="title" placeholder="题目" /></label><br /><label>选项 (一行一个)<br /><textarea class="options" rows="4" placeholder="选项, 一行一个"></textarea></label>
    </script>
    <div id="ques"></div>
    <input type="button" value="添加题目" onclick="addRow()" /> <input type="button" value="生成问卷" onclick="build()" />
</form>
</body>
</html>
