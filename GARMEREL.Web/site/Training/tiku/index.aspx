<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.tiku.index" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>题库</title>
<script type="text/javascript">
    // 1 章节练习, 2 错题练习, 3 智能组题, 5 学习计划 (key 为计划)
    function tikutype(type, key) { location.href = "/Training/tiku/frame.aspx?retURL=chapter.aspx&type=" + type + (key ? "&key=" + encodeURIComponent(key) : ""); }
    window.onload = function () {
        var x = new XMLHttpRequest(); x.open("GET", "/Training/tiku/index.aspx?action=customexam", true);
        x.onload = function () { document.getElementById("tiku").innerHTML = x.responseText; }; x.send();
    };
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <ul id="tiku"></ul>
</form>
</body>
</html>
