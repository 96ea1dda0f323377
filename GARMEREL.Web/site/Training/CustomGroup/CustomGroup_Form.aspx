<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.CustomGroup.CustomGroup_Form" %>
<%@ Register TagPrefix="uc" TagName="UsersPick" Src="~/Training/UsersPick.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>自定义组</title>
<script type="text/javascript">
    // 课程: csids = "课件编号,..."; 课程列表来自 GetCourseware.ashx, 勾选时调用 setcs, 翻页调用 CowTabPage
    function setcs(box, id, name) {
        var f = document.getElementById("csids"), a = f.value == "" ? [] : f.value.split(","), i = a.indexOf(id);
        if (box.checked && i < 0) { a.push(id); document.getElementById("csNames").innerHTML += "<span id=\"cs_" + id + "\">" + name + " </span>"; }
        if (!box.checked && i >= 0) { a.splice(i, 1); var s = document.getElementById("cs_" + id); if (s) s.parentNode.removeChild(s); }
        f.value = a.join(",");
    }
    function CowTabPage(page, key) {
        var x = new XMLHttpRequest();
        x.open("GET", "/Training/plan/GetCourseware.ashx?page=" + page + "&key=" + encodeURIComponent(key || ""), true);
        x.onload = function () { document.getElementById("csPick").innerHTML = x.responseText; };
        x.send();
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p><label for="CGName">名称</label> <input type="text" id="CGName" runat="server" /> <label for="ddlCGName">上级</label> <select id="ddlCGName" runat="server"></select> <label for="Remark1">类别</label> <input type="text" id="Remark1" runat="server" /> (职位: 用于岗位学习进度)</p>
    <p><label for="FileUpload1">图标</label> <img id="Image1" runat="server" alt="" /><asp:FileUpload ID="FileUpload1" runat="server" /> <label for="CustomGroup_sort">排序</label> <input type="text" id="CustomGroup_sort" runat="server" /></p>
    <p><label for="CGDescr">说明</label> <textarea id="CGDescr" runat="server"></textarea> <label for="CustomGroup_FileResource">资料</label> <input type="text" id="CustomGroup_FileResource" runat="server" /></p>
    <p>课程 <span id="csNames"></span><input type="hidden" id="csids" runat="server" /> <input type="button" value="选择课程" onclick="CowTabPage(1, '')" /> (勾选加入)</p>
    <table id="csPick"></table>
    <p>可见范围 <uc:UsersPick runat="server" /></p>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click">保存</asp:LinkButton>
</form>
</body>
</html>
