<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.AppendShop.AppendShopLeft" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>分类</title>
<script type="text/javascript">
    // 点击节点: 节点的编号在隐藏的 span 里; 列表开在右边框架 (没有框架时开在本页)
    function treeClick(e) {
        var d = e.target.closest("div"); if (!d) return;
        var s = d.querySelector("span") || d.parentNode.querySelector("span"), id = s ? s.textContent : "";
        var url = "/Mall/AppendShop/AppendShopList.aspx?ctid=" + (id && id != "null" ? encodeURIComponent(id) : "");
        if (parent != window && parent.document.getElementById("right")) parent.document.getElementById("right").src = url; else location.href = url;
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <ul onclick="treeClick(event)"><%= strHtml %></ul>
</form>
</body>
</html>
