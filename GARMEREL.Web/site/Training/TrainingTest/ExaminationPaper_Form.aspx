<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.TrainingTest.ExaminationPaper_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>试卷</title>
<script type="text/javascript">
    // 课件列表: ExaminationPaper_Form.aspx?action=getcourseware&page=N&ctid=分类 返回表格行
    function CowTabPage(page, ctid) {
        var x = new XMLHttpRequest();
        x.open("GET", "ExaminationPaper_Form.aspx?action=getcourseware&page=" + page + "&ctid=" + encodeURIComponent(ctid || ""), true);
        x.onload = function () { document.getElementById("cslist").innerHTML = x.responseText; };
        x.send();
    }
    function setcs(box, id, name, typeName) {
        document.getElementById("Examination_CsId").value = id;
        document.getElementById("Courseware_CsName").value = name;
    }
    // 按名称查找课件 (SearchCourseware.ashx, 至多 5 个), 点一个选中
    function searchCs(key) {
        var x = new XMLHttpRequest();
        x.open("GET", "SearchCourseware.ashx?key=" + encodeURIComponent(key), true);
        x.onload = function () { document.getElementById("csPrompt").innerHTML = x.responseText == "-1" ? "" : x.responseText; };
        x.send();
    }
    function choiseExam(a) { setcs(null, a.getAttribute("data"), a.innerHTML); document.getElementById("csPrompt").innerHTML = ""; }
    // 试卷名称是否已被别的试卷用 (CheckExamNameIsExists.ashx 答同名试卷的编号)
    function checkName(name) {
        var x = new XMLHttpRequest();
        x.open("GET", "CheckExamNameIsExists.ashx?key=" + encodeURIComponent(name), true);
        x.onload = function () { var id = x.responseText, k = /[?&]ExamKey=([^&]*)/.exec(location.search); document.getElementById("nameMsg").innerHTML = name != "" && id != "" && (!k || id != decodeURIComponent(k[1])) ? "试卷名称已存在" : ""; };
        x.send();
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <table>
        <tr><th>试卷名称</th><td><input type="text" id="Examination_Name" runat="server" onblur="checkName(this.value)" /> <span id="nameMsg"></span></td></tr>
        <tr><th>试卷类型</th><td><select id="Examination_EpTypeId" runat="server"></select></td></tr>
        <tr><th>难度</th><td><select id="Examination_Level" runat="server"></select></td></tr>
        <tr><th>课件分类</th><td><select id="Examination_ExamType" runat="server"></select>
            <label><input type="checkbox" id="ck_isUpdateQuestion" runat="server" />同时修改试题分类</label></td></tr>
        <tr><th>及格分</th><td><input type="text" id="Examination_PassScore" runat="server" /> 总分 <input type="text" id="Examination_SumScore" runat="server" /></td></tr>
        <tr><th>考试时长(分)</th><td><input type="text" id="Examination_QuestionDate" runat="server" /> 次数 <input type="text" id="Examination_Count" runat="server" /> 学分 <input type="text" id="Examination_XueFen" runat="server" /></td></tr>
        <tr><th>课件</th><td><input type="text" id="Courseware_CsName" runat="server" readonly="readonly" /><input type="hidden" id="Examination_CsId" runat="server" />
            <input type="button" value="选择课件" onclick="CowTabPage(1, document.getElementById('Examination_ExamType').value)" />
            <label for="csKey">按名称查找</label> <input type="text" id="csKey" onkeyup="searchCs(this.value)" /><div id="csPrompt"></div></td></tr>
        <tr><td></td><td><table id="cslist"></table></td></tr>
        <tr><th>说明</th><td><textarea id="Examination_Discription" runat="server"></textarea></td></tr>
    </table>
    <input type="hidden" id="Examination_IsRandom" runat="server" />
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" />
</form>
</body>
</html>
