<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Chapter.ChapterList" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>章节练习</title>
<style>.answer,.answer1,.answer2{display:none}.exam_result{list-style:none}</style>
<script src="/Themes/Scripts/CreateContextJs.js" type="text/javascript"></script>
<script type="text/javascript">
    var chapter = "<%=resultKey %>";
    // 核对答案: 每道作答的题提交一次 (ReplyQuesion 记对错, 进错题本), 并显示正确答案和解析
    function checkAnswers() {
        var qs = document.querySelectorAll(".ques_Context, .ques_Context2");
        for (var i = 0; i < qs.length; i++) {
            var q = qs[i], vals = [], key = "";
            var ins = q.querySelectorAll("input, textarea");
            for (var j = 0; j < ins.length; j++) {
                var t = ins[j];
                if (t.closest(".ques_Context, .ques_Context2") != q) continue;
                key = t.name;
                if (t.type == "radio" || t.type == "checkbox") { if (t.checked) vals.push(t.getAttribute("data")); }
                else if (t.value != "") vals.push(t.value);
            }
            var reply = vals.join("、"); // 多个选项/填空按试题答案的写法用 "、" 连接
            var ans = q.querySelector(".answer");
            if (!key || reply == "" || !ans) continue;
            var x = new XMLHttpRequest();
            x.open("POST", "/Training/Exam/ReplyQuesion.ashx", false);
            x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            x.send("action=chapte&ansNum=0&chapteid=" + encodeURIComponent(chapter) + "&queKey=" + encodeURIComponent(key) + "&replay=" + encodeURIComponent(reply));
            if (document.getElementById(key + "_Y")) reply = reply == "Y" ? "对" : "错"; // 判断题: 同 ReplyQuesion, 送 Y/N, 与答案 对/错 比
            var id = ans.id.substring(2), ok = ans.textContent.replace(/\s/g, "").toLowerCase() == reply.replace(/\s/g, "").toLowerCase();
            document.getElementById((ok ? "a1_" : "a2_") + id).style.display = "block";
        }
    }
    function shoucangq(el) { }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p><a href="/Training/Chapter/Que_home.aspx">返回</a> 共 <span id="sumCount"><%=SumCount %></span> 题</p>
    <div id="questions"><%=QuestionHtml %></div>
    <p><input type="button" value="核对答案" onclick="checkAnswers()" /></p>
</form>
</body>
</html>
