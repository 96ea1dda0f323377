<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.Practise" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>练习</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <div id="questions"><%= examHtml %></div>
</form>
<style>.answer1{color:green}.answer1:before{content:"√ "}.answer2{color:#f00}.answer2:before{content:"× "}</style>
<script type="text/javascript">
    // 练习: 作答后对照该题隐藏的正确答案 (#a_题号), 答对显示 #a1_题号, 答错显示 #a2_题号 (都带正确答案和知识说明)
    function norm(s) { return s.replace(/[\s,，、|]/g, '').toUpperCase().replace(/^(对|√|正确)$/, 'Y').replace(/^(错|×|错误)$/, 'N'); }
    document.getElementById('questions').onchange = function (e) {
        var q = e.target.closest('.ques_Context, .ques_Context2'), ans = q && q.querySelector('.answer');
        if (!ans || ans.closest('.ques_Context, .ques_Context2') != q) return;
        var els = document.getElementsByName(e.target.name), vals = [];
        for (var i = 0; i < els.length; i++) {
            if (els[i].type == 'radio' || els[i].type == 'checkbox') { if (els[i].checked) vals.push(els[i].getAttribute('data')); }
            else vals.push(els[i].value);
        }
        var id = ans.id.substring(2), ok = vals.join('') != '' && norm(vals.join('、')) == norm(ans.textContent);
        document.getElementById('a1_' + id).style.display = ok ? 'block' : 'none';
        document.getElementById('a2_' + id).style.display = ok ? 'none' : 'block';
    };
</script>
</body>
</html>
