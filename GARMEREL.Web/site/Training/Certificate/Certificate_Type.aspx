<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Certificate.Certificate_Type" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>证书类型</title>
<script type="text/javascript">
    // 点类型: 右边列表按类型 (tId) 过滤
    document.addEventListener("click", function (e) {
        var div = e.target.closest ? e.target.closest("li > div") : null;
        if (!div) return;
        var span = div.querySelector("span") || div.parentNode.querySelector("span"), id = span ? span.innerHTML : "";
        var f = window.parent.document.getElementById("certList"), url = "/Training/Certificate/Certificate_List.aspx" + (id ? "?tId=" + id : "");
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
