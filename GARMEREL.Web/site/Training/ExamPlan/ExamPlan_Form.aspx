<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.ExamPlan.ExamPlan_Form" %>
<%@ Register TagPrefix="uc" TagName="UsersPick" Src="~/Training/UsersPick.ascx" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>考试计划</title>
<script src="/Themes/Scripts/DollarShow.js" type="text/javascript"></script>
<script type="text/javascript">
    // 试卷: checkbox_cs = "序号|试卷编号", checkbox_name_序号 = 试卷名称
    var csIndex = 0;
    function addNew(id, name, typeName) {
        name = String(name).replace(/&/g,'&amp;').replace(/</g,'&lt;').replace(/"/g,'&quot;');
        csIndex++;
        var tr = document.createElement("tr");
        tr.innerHTML = '<td><input type="checkbox" name="checkbox_cs" checked="checked" value="' + csIndex + '|' + id + '" />' + name
            + '<input type="hidden" name="checkbox_name_' + csIndex + '" value="' + name + '" /></td><td>' + (typeName || "") + '</td>';
        document.getElementById("cslist").appendChild(tr);
        document.getElementById("cslist").style.display = "";
    }
    // 按名称查找试卷 (GetExamPrompt.ashx, 至多 5 份): 点一份加入, 第三个参数是科目
    function choiseExam(a, e, kemu) { addNew(a.getAttribute("data"), a.firstChild.nodeValue, kemu); document.getElementById("examList").innerHTML = ""; }
    // 章节 (课件分类): checkbox_chap = "序号|分类编号"
    var chapIndex = 0;
    function addChapList(id, name) {
        chapIndex++;
        document.getElementById("chapshowlist").innerHTML += '<label><input type="checkbox" name="checkbox_chap" checked="checked" value="' + chapIndex + '|' + id + '" />' + name
            + '<input type="hidden" name="checkbox_name_chap_' + chapIndex + '" value="' + name + '" /></label> ';
        document.getElementById("chapshowlist").style.display = "";
    }
    function OnChapSelect(tr) { addChapList(tr.cells[1].innerHTML, tr.cells[2].innerHTML); }
    function load(url, box) { var x = new XMLHttpRequest(); x.open("GET", url, true); x.onload = function () { document.getElementById(box).innerHTML = x.responseText == "-1" ? "" : x.responseText; }; x.send(); }
    // 直播课程: 按名称查找未开始的直播 (GetLiveByExamPlan.ashx), 点一个加入; checkbox_live = "序号|直播编号", checkbox_live_name_序号 = 直播名称
    var liveIndex = 0;
    function findLive(name) {
        var x = new XMLHttpRequest();
        x.open("GET", "/Training/ExamPlan/GetLiveByExamPlan.ashx?status=keyup&name=" + encodeURIComponent(name), true);
        x.onload = function () {
            var list = x.responseText == "2" ? [] : JSON.parse(x.responseText), html = "";
            for (var i = 0; i < list.length; i++) html += '<li><a href="javascript:void(0)" onclick="addLive(\'' + list[i].LiveTelecast_Id + '\', this.innerHTML)">' + list[i].LiveTelecast_Name + '</a></li>';
            document.getElementById("liveList").innerHTML = html;
        };
        x.send();
    }
    function addLive(id, name) {
        liveIndex++;
        document.getElementById("liveshowlist").innerHTML += '<label><input type="checkbox" name="checkbox_live" checked="checked" value="' + liveIndex + '|' + id + '" />' + name
            + '<input type="hidden" name="checkbox_live_name_' + liveIndex + '" value="' + name + '" /></label> ';
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <p><label for="ExamPlan_Name">计划名称</label> <input type="text" id="ExamPlan_Name" runat="server" /> <label for="SortIndex">排序</label> <input type="text" id="SortIndex" runat="server" /> <label for="ExamPlan_State">状态</label> <select id="ExamPlan_State" runat="server"></select></p>
    <p><label for="ExamPlan_PlanStart">开始时间</label> <input type="text" id="ExamPlan_PlanStart" runat="server" /> <label for="ExamPlan_PlanEnd">结束时间</label> <input type="text" id="ExamPlan_PlanEnd" runat="server" /> (年-月-日 时:分) <label for="ExamPlan_XueFen">学分</label> <input type="text" id="ExamPlan_XueFen" runat="server" /></p>
    <p><label for="ExamPlan_Description">说明</label> <textarea id="ExamPlan_Description" runat="server"></textarea></p>
    <input type="hidden" id="Exam_Plan_ExamName" runat="server" /><input type="hidden" id="ExamPlan_ExamId" runat="server" />
    <p>考试人员 <uc:UsersPick runat="server" Classes="所属部门" /></p>
    <p><label for="examKey">试卷</label> <input type="text" id="examKey" onkeyup="load('/Training/ExamPlan/GetExamPrompt.ashx?key=' + encodeURIComponent(this.value), 'examList')" /> (输入名称查找, 点击加入)</p>
    <div id="examList"></div>
    <table><tbody id="cslist" style="display:none"></tbody></table>
    <p>章节 (双击加入) <span id="chapshowlist" style="display:none"></span></p>
    <table><tbody><%= TableTree_CoursewareType %></tbody></table>
    <p><label for="liveKey">直播课程</label> <input type="text" id="liveKey" onkeyup="findLive(this.value)" /> (输入名称查找未开始的直播, 点击加入) <span id="liveshowlist"></span></p>
    <ul id="liveList"></ul>
    <%= prompt %>
    <input type="submit" value="保存" />
    <script type="text/javascript"><%= getuserlist %></script>
</form>
</body>
</html>
