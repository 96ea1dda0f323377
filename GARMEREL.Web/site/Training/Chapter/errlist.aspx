<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Chapter.errlist" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>错题本</title>
<script type="text/javascript">
    // 按章节名回顾错题: 回到题库首页的错题回顾
    function cishu(name) { location.href = "/Training/Chapter/Que_home.aspx"; }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h3>错题本</h3>
    <ul id="errlist"><%=cishu %></ul>
</form>
</body>
</html>
