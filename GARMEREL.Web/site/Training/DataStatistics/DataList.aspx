<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.DataStatistics.DataList" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>考试计划成绩统计</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="ExamPlanKey">考试计划</label> <asp:DropDownList ID="ExamPlanKey" runat="server" OnSelectedIndexChanged="ExamPlanKey_SelectedIndexChanged" AutoPostBack="true" />
    <label for="ClassInfo">部门</label> <asp:DropDownList ID="ClassInfo" runat="server" OnSelectedIndexChanged="ClassInfo_SelectedIndexChanged" AutoPostBack="true" />
    <label for="Uname">姓名</label> <input type="text" id="Uname" runat="server" />
    <%-- 省市区下拉没有数据 (代码不填), 按地区查询用下面的文字框 (代码读 txtProvince/txtCity/txtArea, "选项省/市/区" 为不限) --%>
    <select id="Province" runat="server" style="display:none"></select>
    <select id="City" runat="server" style="display:none"></select>
    <select id="Area" runat="server" style="display:none"></select>
    <label for="txtProvince">省份</label> <input type="text" id="txtProvince" runat="server" value="选项省" />
    <label for="txtCity">城市</label> <input type="text" id="txtCity" runat="server" value="选项市" />
    <label for="txtArea">区县</label> <input type="text" id="txtArea" runat="server" value="选项区" /> (“选项省/选项市/选项区”为不限)
    <asp:Button ID="Unnamed1" runat="server" OnClick="Unnamed1_Click" Text="查询" />
    <asp:Button ID="daochu" runat="server" OnClick="daochu_Click" Text="导出" />
    <%-- 每行: 学员在计划各试卷上的最好成绩 (试卷名--分数), 部门排名与总排名; 导出 (daochu) 把 #table1 交给 WindowsExport.ashx --%>
    <table id="table1" class="grid">
        <thead><tr><th></th><th>用户组</th><th>编号</th><th>姓名</th><th>邮箱</th><th>电话</th><th>省</th><th>市</th><th>区</th><th>年度</th><th>考试计划</th><%= Titile %><th>部门</th><th>部门排名</th><th>总排名</th></tr></thead>
        <tbody><%= TableHtml %></tbody>
    </table>
    <span id="tip" style="display:none"></span>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
<script type="text/javascript">
    function post(url, data) { var f = document.createElement("form"); f.method = "post"; f.action = url; for (var k in data) { var i = document.createElement("input"); i.type = "hidden"; i.name = k; i.value = data[k]; f.appendChild(i); } document.body.appendChild(f); f.submit(); }
    // 数据多于一页时代码提示 "正在导出": 整张表按同样的查询条件由 ExportExcel.ashx 给出, 再交给 WindowsExport.ashx
    function showTipsMsg(msg) {
        alert(msg);
        var v = function (id) { return encodeURIComponent(document.getElementById(id).value); };
        var x = new XMLHttpRequest();
        x.open("GET", "/Training/DataStatistics/ExportExcel.ashx?exam=" + encodeURIComponent('<%= HttpUtility.JavaScriptStringEncode(Request["key"] ?? "") %>' || document.getElementById("ExamPlanKey").value)
            + "&ClassInfo=" + v("ClassInfo") + "&name=" + v("Uname") + "&Province=" + v("txtProvince") + "&City=" + v("txtCity") + "&Area=" + v("txtArea"), true);
        x.onload = function () { post('/RMBase/SysWindows/WindowsExport.ashx', { ExportType: "not", ExportHTML: x.responseText, TableName: "result" }); };
        x.send();
    }
    // 成绩格: 鼠标移上显示其 data (正确率或直播点评), 移开隐藏
    function mouover(el) { var t = document.getElementById("tip"); t.textContent = el.getAttribute("data"); t.style.display = ""; }
    function mouout(el) { document.getElementById("tip").style.display = "none"; }
    function $(sel) { var e = document.querySelector(sel); return { html: function () { return e.innerHTML; } }; } // 导出脚本只用 $("#table1").html()
    <%= script %>
</script>
</body>
</html>
