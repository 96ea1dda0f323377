<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.Learn_FenWen" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%=csname %></title>
<script src="/Template/default/tpl.js"></script><script src="/Training/Learn/learn.js"></script></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h1 id="csname"><%=csname %></h1>
    <div class="learn_doc"><%=fastpath %></div>
    <div id="progress"></div>
    <div class="learn_files"><%=fileShares %></div>
<script>
    var learnKey = '<%=Request.QueryString["Key"] %>';
    if (learnKey) { loadHtml('progress', '/Training/Learn/Learn_CustomGet.ashx?Code=Progress&Key=' + learnKey); startTimer(learnKey); }
</script>
</form>
</body>
</html>
