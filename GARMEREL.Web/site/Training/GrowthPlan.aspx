<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.GrowthPlan" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>成长计划</title>
<script type="text/javascript">
    // 选一个岗位序列, 右边显示其成长路线与人员进度
    function onGetValue(url) { var f = window.parent.document.getElementById("growthList"); if (f) f.src = url; else window.location.href = url; }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <div class="menu"><%= Winmenu %></div>
</form>
</body>
</html>
