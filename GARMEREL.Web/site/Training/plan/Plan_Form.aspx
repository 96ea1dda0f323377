<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.plan.Plan_Form" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="UsersPick" Src="~/Training/UsersPick.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>培训计划</title>
<script src="/Themes/Scripts/CreateContextJs.js" type="text/javascript"></script>
<script src="/Themes/Scripts/DollarShow.js" type="text/javascript"></script>
<script type="text/javascript">
    // 课程: checkbox_cs = "序号|课件编号,..."; 每门课的名称/学分/类型(必修 1 选修 0)/周期(天)/学习要求
    var csIndex = 0;
    function addNew(id, name, credit, type, period, show, learning) {
        csIndex++;
        var i = csIndex, tr = document.createElement("tr");
        tr.innerHTML = '<td><input type="checkbox" name="checkbox_cs" checked="checked" value="' + i + '|' + id + '" />' + name
            + '<input type="hidden" name="checkbox_name_' + i + '" value="' + name + '" /></td>'
            + '<td><input name="checkbox_score_' + i + '" value="' + (credit || 0) + '" size="4" /></td>'
            + '<td><select name="checkbox_select_' + i + '"><option value="1"' + (type == "1" ? ' selected="selected"' : '') + '>必修</option><option value="0"' + (type == "0" ? ' selected="selected"' : '') + '>选修</option></select></td>'
            + '<td><input name="checkbox_date_' + i + '" value="' + (period || 0) + '" size="4" /></td>'
            + '<td><input name="checkbox_Lear_' + i + '" value="' + (learning || 0) + '" size="4" /></td>';
        document.getElementById("cslist").appendChild(tr);
    }
    function setcs(box, id, name, typeName, credit) { if (box.checked) addNew(id, name, credit, "1", 0, "1", 0); }
    // 课程分类: checkbox_chap = "序号|分类编号"
    var chapIndex = 0;
    function addChapList(id, name) {
        chapIndex++;
        document.getElementById("chapshowlist").innerHTML += '<label><input type="checkbox" name="checkbox_chap" checked="checked" value="' + chapIndex + '|' + id + '" />' + name
            + '<input type="hidden" name="checkbox_name_chap_' + chapIndex + '" value="' + name + '" /></label> ';
    }
    function OnChapSelect(tr) { addChapList(tr.cells[1].innerHTML, tr.cells[0].innerText); }
    function SelectedExam(id, name) { document.getElementById("PlanAssessment").value = id; document.getElementById("examName").textContent = name; }
    function load(url, box) { var x = new XMLHttpRequest(); x.open("GET", url, true); x.onload = function () { document.getElementById(box).innerHTML = x.responseText; }; x.send(); }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <p><label for="PlanName">计划名称</label> <input type="text" id="PlanName" runat="server" /> <label for="SortIndex">排序</label> <input type="text" id="SortIndex" runat="server" /></p>
    <p><label for="PlanStarData">开始日期</label> <input type="text" id="PlanStarData" runat="server" /> <label for="PlanEndData">结束日期</label> <input type="text" id="PlanEndData" runat="server" /> (如 2024-01-01)</p>
    <p>考核: <label><input type="radio" id="noplay" runat="server" name="hege" value="buxian" />不限</label>
       <label><input type="radio" id="kaoshiplay" runat="server" name="hege" value="kaishi" />考试</label>
       <label><input type="radio" id="xuefenplay" runat="server" name="hege" value="xuefen" />学分</label>
       <label for="examKey">考试</label> <input type="text" id="examKey" onkeyup="load('/Training/plan/GetExamPlan.ashx?key=' + encodeURIComponent(this.value), 'examList')" /> (输入试卷名称查找, 点击选中) <span id="examName"></span><span id="examList"></span>
       <label for="QuesNaire">学分</label> <input type="text" id="QuesNaire" runat="server" onchange="document.getElementById('PlanAssessment').value = this.value" /> <label for="Plan_ExamCredit">考试学分</label> <input type="text" id="Plan_ExamCredit" runat="server" />
       <input type="hidden" id="PlanAssessment" runat="server" /></p>
    <p><label for="PlanDescribe">说明</label> <textarea id="PlanDescribe" runat="server"></textarea></p>
    <p>参训人员 <uc:UsersPick runat="server" /></p>
    <p>课程 <input type="button" value="选择课程" onclick="CowTabPage(1, '')" /> (勾选加入; 点下面的分类只列该分类的课程)</p>
    <iframe src="/Training/plan/Plan_Courseware_CourType.aspx" style="height:200px" frameborder="0"></iframe>
    <table id="csPick"></table>
    <table><thead><tr><th>课程</th><th>学分</th><th>类型</th><th>周期(天)</th><th>学习要求</th></tr></thead><tbody id="cslist"></tbody></table>
    <p>课程分类 (双击加入) <span id="chapshowlist"></span></p>
    <table><tbody><%= TableTree_CoursewareType %></tbody></table>
    <input type="submit" value="保存" />
    <script type="text/javascript"><%= getuserlist %></script>
</form>
</body>
</html>
