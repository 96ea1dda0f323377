<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.T1.Chapter_left" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>章节</title>
<script type="text/javascript">
    // 点章节: 在右边 (或本窗口) 打开该章节的练习题
    function questionNum(name, id) {
        if (window.parent && window.parent != window && window.parent.questionNum) { window.parent.questionNum(name, id); return; }
        location.href = "/T1/ChapterList.aspx?action=chapter&id=" + encodeURIComponent(id);
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <ul id="chapters"><%=strHtml %></ul>
</form>
</body>
</html>
