<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.TrainingTest.ExaminationPaper_Type" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>试卷分类</title>
<script type="text/javascript">
function treeClick(e, url) { var d = e.target.closest('div'); if (!d) return; var s = d.querySelector('span') || d.nextElementSibling; var id = s ? s.textContent : ''; location.href = url + (id ? encodeURIComponent("'" + id + "'") : ''); }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <ul onclick="treeClick(event, '/Training/TrainingTest/ExaminationPaper_List.aspx?eT=')"><%=strHtml %></ul>
</form>
</body>
</html>
