<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.plan.RaisePlan_Form" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>培养计划</title>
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
    function SelectedExam(id, name) { document.getElementById("PlanAssessment").value = id; document.getElementById("examName").innerHTML = name; }
    function load(url, box) { var x = new XMLHttpRequest(); x.open("GET", url, true); x.onload = function () { document.getElementById(box).innerHTML = x.responseText; }; x.send(); }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <p><label for="RaisePlanName">计划名称</label> <input type="text" id="RaisePlanName" runat="server" /> <label for="RaiseUserNum">人数</label> <input type="text" id="RaiseUserNum" runat="server" /></p>
    <p><label for="FileUpload1">图片</label> <asp:FileUpload ID="FileUpload1" runat="server" /><% if (img_url != "") { %> <img src="<%= img_url %>" height="60" alt="" /><% } %></p>
    <p>类型 <label><input type="radio" id="ws" runat="server" name="RaisePlanType" value="0" />外部</label> <label><input type="radio" id="ms" runat="server" name="RaisePlanType" value="1" />内部</label></p>
    <p><label for="RaisePlanStarData">开始日期</label> <input type="text" id="RaisePlanStarData" runat="server" /> <label for="RaisePlanEndData">结束日期</label> <input type="text" id="RaisePlanEndData" runat="server" /> (如 2024-01-01)</p>
    <p>报名策略 <label><input type="radio" id="noplay" runat="server" name="celue" value="noplay" />不限</label>
       <label><input type="radio" id="bmzdkq" runat="server" name="celue" value="bmzdkq" />报名自动开启</label>
       <label><input type="radio" id="yapkq" runat="server" name="celue" value="yapkq" />审核后开启</label></p>
    <p><label for="RaisePlanDescribe">说明</label> <textarea id="RaisePlanDescribe" runat="server"></textarea></p>
    <p>课程 <input type="button" value="选择课程" onclick="CowTabPage(1, '')" /> (勾选加入)</p>
    <table id="csPick"></table>
    <table><thead><tr><th>课程</th><th>学分</th><th>类型</th><th>周期(天)</th><th>学习要求</th></tr></thead><tbody id="cslist"></tbody></table>
    <input type="submit" value="保存" />
    <script type="text/javascript"><%= getuserlist %></script>
</form>
</body>
</html>
