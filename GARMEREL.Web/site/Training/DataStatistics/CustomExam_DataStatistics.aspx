<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.DataStatistics.CustomExam_DataStatistics" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>自定义考试统计</title>
<script type="text/javascript">
    // 自定义考试与其试卷由 GetCustomExamData.ashx 给出; 选中的值放进 txtCus / txtExam 供查询
    function fill(sel, url, idField, nameField, keep) {
        var x = new XMLHttpRequest();
        x.open("GET", url);
        x.onload = function () {
            var list = []; try { list = JSON.parse(x.responseText) || []; } catch (e) { }
            sel.length = 1;
            for (var i = 0; i < list.length; i++) sel.options.add(new Option(list[i][nameField], list[i][idField]));
            if (keep) sel.value = keep;
        };
        x.send();
    }
    function cusChanged() {
        var c = document.getElementById("Cus").value;
        document.getElementById("txtCus").value = c;
        document.getElementById("txtExam").value = "";
        fill(document.getElementById("Exam"), "/Training/DataStatistics/GetCustomExamData.ashx?action=ExamAll&key=" + encodeURIComponent(c), "Examination_EpId", "Examination_Name");
    }
    window.onload = function () {
        var c = document.getElementById("txtCus").value, ex = document.getElementById("txtExam").value;
        fill(document.getElementById("Cus"), "/Training/DataStatistics/GetCustomExamData.ashx?action=CusAll", "CustomExam_ID", "CustomName", c);
        if (c && c != "0") fill(document.getElementById("Exam"), "/Training/DataStatistics/GetCustomExamData.ashx?action=ExamAll&key=" + encodeURIComponent(c), "Examination_EpId", "Examination_Name", ex);
    };
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <p>自定义考试 <select id="Cus" runat="server" onchange="cusChanged()"></select>
       试卷 <select id="Exam" runat="server" onchange="document.getElementById('txtExam').value = this.value"></select>
       <input type="text" id="txtCus" runat="server" style="display:none" /><input type="text" id="txtExam" runat="server" style="display:none" />
       <asp:LinkButton ID="lbtSearch" runat="server" OnClick="lbtSearch_Click" Text="查询" /></p>
    <%= TableHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
