<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Credit.Credit_Left" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>部门</title>
<script type="text/javascript">
    // 点部门: 右边列表按部门 (Organization_ID) 过滤
    document.addEventListener("click", function (e) {
        var div = e.target.closest ? e.target.closest("li > div") : null;
        if (!div) return;
        var span = div.querySelector("span"), id = span ? span.innerHTML : "";
        var f = window.parent.document.getElementById("creditList"), url = "/Training/Credit/Credit_List.aspx" + (id ? "?Organization_ID=" + id : "");
        if (f) f.src = url; else window.location.href = url;
    });
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <ul class="tree"><%= strHtml %></ul>
</form>
</body>
</html>
