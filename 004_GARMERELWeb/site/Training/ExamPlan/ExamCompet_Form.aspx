<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.ExamPlan.ExamCompet_Form" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="UsersPick" Src="~/Training/UsersPick.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>考试竞赛</title>
<script type="text/javascript">
    // 回显脚本用 $("#cslist").show()
    function $(sel) { var e = document.querySelector(sel); return { show: function () { if (e) e.style.display = ""; } }; }
    // 试卷: checkbox_cs = "序号|试卷编号", checkbox_name_序号 = 试卷名称
    var csIndex = 0;
    function addNew(id, name, typeName) {
        csIndex++;
        var tr = document.createElement("tr");
        tr.innerHTML = '<td><label><input type="checkbox" name="checkbox_cs" checked="checked" value="' + csIndex + '|' + id + '" />' + name + '</label>'
            + '<input type="hidden" name="checkbox_name_' + csIndex + '" value="' + name + '" /></td><td>' + (typeName || "") + '</td>';
        document.getElementById("cslist").appendChild(tr);
        document.getElementById("cslist").style.display = "";
    }
    function SelectedExam(id, name) { addNew(id, name, ""); }
    function load(url, box) { var x = new XMLHttpRequest(); x.open("GET", url, true); x.onload = function () { document.getElementById(box).innerHTML = x.responseText; }; x.send(); }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <p><label for="ExamCompet_Name">竞赛名称</label> <input type="text" id="ExamCompet_Name" runat="server" />
       <label for="ExamCompet_type">竞赛类型</label> <select id="ExamCompet_type" runat="server"></select>
       <label for="ExamCompet_State">状态</label> <select id="ExamCompet_State" runat="server"></select>
       <label for="SortIndex">排序</label> <input type="text" id="SortIndex" runat="server" /></p>
    <p><label for="ExamCompet_PlanStart">开始</label> <input type="text" id="ExamCompet_PlanStart" runat="server" />
       <label for="ExamCompet_PlanEnd">结束</label> <input type="text" id="ExamCompet_PlanEnd" runat="server" /> (如 2024-01-01 08:00)
       <label for="ExamCompet_MaxUserCount">最多人数</label> <input type="text" id="ExamCompet_MaxUserCount" runat="server" />
       <label for="ExamCompet_XueFen">学分</label> <input type="text" id="ExamCompet_XueFen" runat="server" /></p>
    <p><label for="ExamCompet_Description">说明</label> <textarea id="ExamCompet_Description" runat="server"></textarea></p>
    <input type="text" id="Exam_Plan_ExamName" runat="server" style="display:none" />
    <input type="hidden" id="ExamCompet_ExamId" runat="server" />
    <p>参赛人员 <uc:UsersPick runat="server" /></p>
    <p><label for="examKey">试卷</label> <input type="text" id="examKey" onkeyup="load('/Training/plan/GetExamPlan.ashx?key=' + encodeURIComponent(this.value), 'examList')" /> (输入名称查找, 点击加入)</p>
    <div id="examList"></div>
    <table><tbody id="cslist" style="display:none"></tbody></table>
    <ul id="typeTree"><%= strHtml %></ul>
    <%= prompt %>
    <input type="submit" value="保存" />
</form>
<script type="text/javascript"><%= getuserlist %></script>
</body>
</html>
