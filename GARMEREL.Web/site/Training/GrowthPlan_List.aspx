<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.GrowthPlan_List" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>成长计划</title>
<script type="text/javascript">
    // 图表脚本用 $(function(){ $('#Graph').highcharts(...) }): 没有图表库时不画图
    function $(x) { if (typeof x == "function") return; return { highcharts: function () { } }; }
    // 用户在该岗位培训计划中的进度 (GetJindu.ashx)
    function Getjindu(userId, roleId) {
        var x = new XMLHttpRequest();
        x.open("GET", "/Training/GetJindu.ashx?userid=" + encodeURIComponent(userId) + "&rid=" + encodeURIComponent(roleId), true);
        x.onload = function () { document.getElementById("JD_" + userId).innerHTML = x.responseText; };
        x.send();
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <input type="hidden" id="hid" value="<%= hid %>" />
    <%= Graph %>
    <%= cstable %>
</form>
</body>
</html>
