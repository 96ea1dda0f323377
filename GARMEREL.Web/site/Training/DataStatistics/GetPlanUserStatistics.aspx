<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.DataStatistics.GetPlanUserStatistics" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>培训计划学员统计</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="Planlist">培训计划</label> <select id="Planlist" runat="server"></select>
    <label for="start">开始日期</label> <input type="text" id="start" runat="server" />
    <label for="end">结束日期</label> <input type="text" id="end" runat="server" />
    <%-- 省市区下拉没有数据 (代码不填), 按地区查询用下面的文字框 (代码读 txtProvince/txtCity/txtArea, 省份为空则不限) --%>
    <asp:DropDownList ID="Province" runat="server" style="display:none" />
    <select id="City" runat="server" style="display:none"></select>
    <select id="Area" runat="server" style="display:none"></select>
    <label for="txtProvince">省份</label> <input type="text" id="txtProvince" runat="server" />
    <label for="txtCity">城市</label> <input type="text" id="txtCity" runat="server" />
    <label for="txtArea">区县</label> <input type="text" id="txtArea" runat="server" />
    <asp:Button ID="planbutton" runat="server" OnClick="planbutton_Click" Text="查询" />
    <%-- 所选培训计划的学员: 学分, 考试次数, 考核试卷是否通过 (start/end: 时间段; 省市区: 地区筛选) --%>
    <table id="table1" class="grid">
        <thead><tr><th>姓名</th><th>账号</th><th>学分</th><th>考试次数</th><th>电话</th><th>省</th><th>市</th><th>区</th><th>考核</th></tr></thead>
        <tbody><%= TableHtml %></tbody>
    </table>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
