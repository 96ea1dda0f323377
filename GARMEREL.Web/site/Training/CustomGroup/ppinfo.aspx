<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.CustomGroup.ppinfo" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>学习进度</title>
<script type="text/javascript">
    // 职位的信息 (getcginfo) 和课程 (getcours), 来自 GetCustomGroup.ashx; -1 为没有
    function cgGet(action, done) {
        var x = new XMLHttpRequest();
        x.open("GET", "/Training/CustomGroup/GetCustomGroup.ashx?action=" + action + "&gid=" + encodeURIComponent(new URLSearchParams(location.search).get("cgid") || ""), true);
        x.onload = function () { if (x.responseText != "-1") done(JSON.parse(x.responseText)); };
        x.send();
    }
    window.onload = function () {
        cgGet("getcginfo", function (g) {
            document.getElementById("cgName").innerText = g.name;
            document.getElementById("cgDescr").innerText = g.descr;
            if (g.img) { var i = document.getElementById("cgImg"); i.src = g.img; i.style.display = ""; }
        });
        cgGet("getcours", function (l) {
            var n = [];
            for (var i = 0; i < l.length; i++) n.push(l[i].Courseware_CsName);
            document.getElementById("cgCours").innerText = n.join(", ");
        });
    };
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h3><img id="cgImg" alt="" style="display:none" /> <span id="cgName"></span></h3>
    <p id="cgDescr"></p>
    <p>课程: <span id="cgCours"></span></p>
    <%= pptable %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
