<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.DataStatistics.DataList" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>考试计划成绩统计</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <asp:DropDownList ID="ExamPlanKey" runat="server" OnSelectedIndexChanged="ExamPlanKey_SelectedIndexChanged" AutoPostBack="true" />
    <asp:DropDownList ID="ClassInfo" runat="server" OnSelectedIndexChanged="ClassInfo_SelectedIndexChanged" AutoPostBack="true" />
    <input type="text" id="Uname" runat="server" />
    <select id="Province" runat="server"></select>
    <select id="City" runat="server"></select>
    <select id="Area" runat="server"></select>
    <input type="text" id="txtProvince" runat="server" value="选项省" />
    <input type="text" id="txtCity" runat="server" value="选项市" />
    <input type="text" id="txtArea" runat="server" value="选项区" />
    <asp:Button ID="Unnamed1" runat="server" OnClick="Unnamed1_Click" />
    <asp:Button ID="daochu" runat="server" OnClick="daochu_Click" />
    <%-- 每行: 学员在计划各试卷上的最好成绩 (试卷名--分数), 部门排名与总排名; 导出 (daochu) 把 #table1 交给 WindowsExport.ashx --%>
    <table id="table1" class="grid">
        <thead><tr><th></th><th>用户组</th><th>编号</th><th>姓名</th><th>邮箱</th><th>电话</th><th>省</th><th>市</th><th>区</th><th>年度</th><th>考试计划</th><%= Titile %><th>部门</th><th>部门排名</th><th>总排名</th></tr></thead>
        <tbody><%= TableHtml %></tbody>
    </table>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
<script type="text/javascript">
    function post(url, data) { var f = document.createElement("form"); f.method = "post"; f.action = url; for (var k in data) { var i = document.createElement("input"); i.type = "hidden"; i.name = k; i.value = data[k]; f.appendChild(i); } document.body.appendChild(f); f.submit(); }
    function showTipsMsg(msg) { alert(msg); }
    function $(sel) { var e = document.querySelector(sel); return { html: function () { return e.innerHTML; } }; } // 导出脚本只用 $("#table1").html()
    <%= script %>
</script>
</body>
</html>
