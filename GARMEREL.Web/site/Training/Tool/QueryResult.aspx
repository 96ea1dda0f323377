<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Tool.QueryResult" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>成绩查询</title>
<script type="text/javascript">
    // 按考试编号从 GetStudentResult.ashx 取成绩 (JSON 数组), 列成表格
    function query() {
        var key = document.getElementById("key").value;
        var x = new XMLHttpRequest();
        x.open("GET", "/Training/Tool/GetStudentResult.ashx?key=" + encodeURIComponent(key));
        x.onload = function () {
            var list = []; try { list = JSON.parse(x.responseText) || []; } catch (e) { }
            if (list.length == 0) { document.getElementById("result").innerHTML = "暂无数据"; return; }
            var cols = Object.keys(list[0]), h = "<table class=\"grid\"><tr>";
            for (var c = 0; c < cols.length; c++) h += "<th>" + cols[c] + "</th>";
            h += "</tr>";
            for (var i = 0; i < list.length; i++) {
                h += "<tr>";
                for (var c = 0; c < cols.length; c++) h += "<td>" + (list[i][cols[c]] == null ? "" : list[i][cols[c]]) + "</td>";
                h += "</tr>";
            }
            document.getElementById("result").innerHTML = h + "</table>";
        };
        x.send();
    }
    window.onload = function () {
        var k = new URLSearchParams(location.search).get("key");
        if (k) { document.getElementById("key").value = k; query(); }
    };
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p>考试编号 <input type="text" id="key" /> <input type="button" value="查询" onclick="query()" /></p>
    <div id="result"></div>
</form>
</body>
</html>
