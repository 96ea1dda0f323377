<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.CustomGroup.postprogre" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>岗位学习进度</title>
<script type="text/javascript">
    function getppinfo(cgid) { window.location.href = "/Training/CustomGroup/ppinfo.aspx?cgid=" + encodeURIComponent(cgid); }
    // 按名称查找职位: GetCustomGroup.ashx (getcgname) 列出名称含关键字的职位 (-1 为没有), 点击 (choiseExam) 查看其学习进度
    function findPost(k) {
        var x = new XMLHttpRequest();
        x.open("GET", "/Training/CustomGroup/GetCustomGroup.ashx?action=getcgname&cgname=" + encodeURIComponent(k), true);
        x.onload = function () { document.getElementById("postList").innerHTML = x.responseText == "-1" ? "没有该职位" : x.responseText; };
        x.send();
    }
    function choiseExam(a) { getppinfo(a.getAttribute("data")); }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p><label for="cgname">职位名称</label> <input type="text" id="cgname" onkeyup="findPost(this.value)" /> (输入名称查找, 点击查看)</p>
    <div id="postList"></div>
    <%= pptable %>
</form>
</body>
</html>
