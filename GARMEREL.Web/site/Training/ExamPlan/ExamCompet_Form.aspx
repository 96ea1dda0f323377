<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.ExamPlan.ExamCompet_Form" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="UsersPick" Src="~/Training/UsersPick.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>考试竞赛</title>
<script src="/Themes/Scripts/DollarShow.js" type="text/javascript"></script>
<script type="text/javascript">
    // 试卷: checkbox_cs = "序号|试卷编号", checkbox_name_序号 = 试卷名称
    var csIndex = 0;
    function addNew(id, name, typeName) {
        csIndex++;
        var tr = document.createElement("tr");
        tr.id = "cs_" + id;
        tr.innerHTML = '<td><input type="checkbox" name="checkbox_cs" checked="checked" value="' + csIndex + '|' + id + '" />' + name
            + '<input type="hidden" name="checkbox_name_' + csIndex + '" value="' + name + '" /></td><td>' + (typeName || "") + '</td>';
        document.getElementById("cslist").appendChild(tr);
        document.getElementById("cslist").style.display = "";
    }
    // 分类树: 点一个分类, 列出它 (及其下级分类) 的试卷 (GetExamTable.ashx, 每页 12 份); 勾选加入竞赛, 取消勾选移出
    function CowTabPage(page, ctid) {
        var x = new XMLHttpRequest();
        x.open("GET", "/Training/ExamPlan/GetExamTable.ashx?key=" + encodeURIComponent(ctid || "") + "&page=" + page, true);
        x.onload = function () { document.getElementById("examTable").innerHTML = x.responseText; };
        x.send();
    }
    function setcs(box, id, name, typeName) {
        var tr = document.getElementById("cs_" + id);
        if (box.checked) { if (!tr) addNew(id, name, typeName); }
        else if (tr) tr.parentNode.removeChild(tr);
    }
    function treeClick(e) { var d = e.target.closest("div"); if (!d) return; var s = d.querySelector("span"); CowTabPage(1, s ? s.textContent : ""); }
</script>
</head>
<body onload="CowTabPage(1, '')">
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <p><label for="ExamCompet_Name">竞赛名称</label> <input type="text" id="ExamCompet_Name" runat="server" /> <label for="SortIndex">排序</label> <input type="text" id="SortIndex" runat="server" />
       <label for="ExamCompet_State">状态</label> <select id="ExamCompet_State" runat="server"></select> <label for="ExamCompet_type">竞赛类型</label> <select id="ExamCompet_type" runat="server"></select></p>
    <p><label for="ExamCompet_PlanStart">开始时间</label> <input type="text" id="ExamCompet_PlanStart" runat="server" /> <label for="ExamCompet_PlanEnd">结束时间</label> <input type="text" id="ExamCompet_PlanEnd" runat="server" /> (年-月-日 时:分)
       <label for="ExamCompet_MaxUserCount">人数上限</label> <input type="text" id="ExamCompet_MaxUserCount" runat="server" /> <label for="ExamCompet_XueFen">学分</label> <input type="text" id="ExamCompet_XueFen" runat="server" /></p>
    <p><label for="ExamCompet_Description">说明</label> <textarea id="ExamCompet_Description" runat="server"></textarea></p>
    <input type="text" id="Exam_Plan_ExamName" runat="server" style="display:none" /><input type="hidden" id="ExamCompet_ExamId" runat="server" />
    <p>参赛人员 <uc:UsersPick runat="server" /></p>
    <p>试卷 (点分类列出其试卷, 勾选加入)</p>
    <ul id="typeTree" onclick="treeClick(event)"><%= strHtml %></ul>
    <table><tbody id="examTable"></tbody></table>
    <p>已选试卷</p>
    <table><tbody id="cslist" style="display:none"></tbody></table>
    <%= prompt %>
    <input type="submit" value="保存" />
</form>
<script type="text/javascript"><%= getuserlist %></script>
</body>
</html>
