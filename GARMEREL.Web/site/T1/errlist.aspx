<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.T1.errlist" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>错题</title>
<script type="text/javascript">
    // 按课件分类看错题
    function cishu(name) { location.href = "/T1/ChapterList.aspx?action=cishu&courtypename=" + encodeURIComponent(name); }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <ul id="errTypes"><%=cishu %></ul>
</form>
</body>
</html>
