<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.Eval.EvalUation_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>评价</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p><label for="Evaluation_Star">评分</label> <select id="Evaluation_Star"><option>5</option><option>4</option><option>3</option><option>2</option><option>1</option></select></p>
    <p><label for="Evaluation_Content">评价内容</label></p>
    <textarea id="Evaluation_Content" runat="server" rows="4" cols="60"></textarea><br />
    <button type="button" onclick="send()">提交</button> <span id="msg"></span>
</form>
<script>
function send() {
  var x = new XMLHttpRequest();
  x.open('POST', '/Mall/Evaluation.ashx', true);
  x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
  x.onload = function () { document.getElementById('msg').innerHTML = x.responseText == '1' ? '评价成功' : (x.responseText == '3' ? '评价已提交, 等待审核' : '评价失败'); };
  x.send('status=1&Evaluation_TCID=' + encodeURIComponent('<%= HttpUtility.JavaScriptStringEncode(key ?? "") %>') + '&Evaluation_TCName='
    + '&Evaluation_Star=' + document.getElementById('Evaluation_Star').value + '&Evaluation_Content=' + encodeURIComponent(document.getElementById('Evaluation_Content').value));
}
</script>
</body>
</html>
