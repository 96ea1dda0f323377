<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.DataStatistics.StudentsLearningProgressStatistics" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>学员学习进度统计</title></head>
<body>
<script type="text/javascript">
    function getprogress(done, all) { document.write(done + "/" + all + (all > 0 ? " (" + Math.round(done * 100 / all) + "%)" : "")); }
</script>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="name">姓名</label> <input type="text" id="name" runat="server" />
    <label for="orgid">部门</label> <select id="orgid" runat="server"></select>
    <asp:Button ID="Button1" runat="server" OnClick="Unnamed1_Click" Text="查询" />
    <asp:Button ID="Button2" runat="server" OnClick="ALL_Click" Text="全部" />
    <%-- 选部门: 部门学员在分配给该部门的培训计划上的进度 (学完的课件数/计划课件数) --%>
    <table id="table1" class="grid">
        <thead><tr><th>编号</th><th>姓名</th><th>邮箱</th><th>电话</th><th>省</th><th>市</th><th>区</th><%= TitHtml %></tr></thead>
        <tbody><%= TableHtml %></tbody>
    </table>
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
