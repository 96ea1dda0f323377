<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Chapter.Chapter_left" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>章节</title>
<script type="text/javascript">
    // 点章节: 在右边 (或本窗口) 打开该章节的练习题
    function questionNum(name, id) {
        var url = "/Training/Chapter/ChapterList.aspx?action=chapter&id=" + encodeURIComponent(id);
        if (window.parent && window.parent != window && window.parent.document.getElementById("right")) { window.parent.document.getElementById("right").src = url; return; }
        location.href = url;
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <ul id="chapters"><%=strHtml %></ul>
</form>
</body>
</html>
