<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.CustomGroup.CustomDist" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>分配课程</title>
<script type="text/javascript">
    // 选组后列出课程 (已在组内的打勾), 保存勾选的课程
    var cgid = "";
    function CowTabPage(page) {
        var x = new XMLHttpRequest();
        x.open("GET", "/Training/CustomGroup/CustomDist.aspx?action=getcourseware&cgid=" + encodeURIComponent(cgid) + "&page=" + page, true);
        x.onload = function () { document.getElementById("courses").innerHTML = x.responseText; };
        x.send();
    }
    document.addEventListener("click", function (e) {
        var tr = e.target.closest ? e.target.closest("#groups tr") : null;
        if (tr && tr.cells.length > 1) { cgid = tr.cells[1].innerHTML; document.getElementById("groupName").textContent = tr.cells[0].innerText; CowTabPage(1); }
    });
    function saveCustom() {
        var ids = [], boxes = document.getElementsByName("courseName");
        for (var i = 0; i < boxes.length; i++) if (boxes[i].checked) ids.push(boxes[i].value);
        var x = new XMLHttpRequest();
        x.open("POST", "/Training/CustomGroup/CustomDist.aspx?action=savecustom", true);
        x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        x.onload = function () { alert(x.responseText == "1" ? "保存成功" : "保存失败"); };
        x.send("cgid=" + encodeURIComponent(cgid) + "&csid=" + encodeURIComponent(ids.join(",")));
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <table class="grid" id="groups"><tbody><%= TableTree_CoursewareType %></tbody></table>
    <h3 id="groupName"></h3>
    <table class="grid"><tbody id="courses"></tbody></table>
    <input type="button" value="保存" onclick="saveCustom()" />
</form>
</body>
</html>
