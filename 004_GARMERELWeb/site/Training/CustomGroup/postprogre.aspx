<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.CustomGroup.postprogre" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>岗位学习进度</title>
<script type="text/javascript">
    function getppinfo(cgid) { window.location.href = "/Training/CustomGroup/ppinfo.aspx?cgid=" + encodeURIComponent(cgid); }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <%= pptable %>
</form>
</body>
</html>
