<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.TrainingTest.Question_Type" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>试题分类</title>
<script type="text/javascript">
function treeClick(e, url) { var d = e.target.closest('div'); if (!d) return; var s = d.querySelector('span'); var id = s ? s.textContent : ''; location.href = url + (id && id != 'null' ? encodeURIComponent("'" + id + "'") : ''); }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <ul onclick="treeClick(event, '/Training/TrainingTest/Question_List.aspx?rfP=')"><%=strHtml %></ul>
</form>
</body>
</html>
