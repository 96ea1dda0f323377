<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.DataStatistics.GetPlanUserStatistics" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>培训计划学员统计</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <select id="Planlist" runat="server"></select>
    <input type="text" id="start" runat="server" />
    <input type="text" id="end" runat="server" />
    <asp:DropDownList ID="Province" runat="server" />
    <select id="City" runat="server"></select>
    <select id="Area" runat="server"></select>
    <input type="text" id="txtProvince" runat="server" />
    <input type="text" id="txtCity" runat="server" />
    <input type="text" id="txtArea" runat="server" />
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
