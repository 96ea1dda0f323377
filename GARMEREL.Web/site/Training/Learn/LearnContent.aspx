<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.LearnContent" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%=csname %></title>
<script src="/Template/default/tpl.js"></script><script src="/Training/Learn/learn.js"></script></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h1 id="csname"><%=csname %></h1>
    <video id="video" controls="controls" style="width:100%"></video><iframe id="scormHtml" style="display:none;width:100%;height:480px"></iframe>
    <ul id="parts"><%=ziyuan %></ul>
<script>
    <%=varstring %>
    var first = document.querySelector('#parts a'); if (first && flvurl.length) playload(first, 0);
</script>
</form>
</body>
</html>
