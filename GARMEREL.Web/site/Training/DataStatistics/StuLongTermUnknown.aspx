<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.DataStatistics.StuLongTermUnknown" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>长期未登录学员</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="day">自该日期起未登录</label> <input type="text" id="day" runat="server" />
    <label for="name">姓名</label> <input type="text" id="name" runat="server" />
    <label for="orgid">部门</label> <select id="orgid" runat="server"></select>
    <label for="roleid">角色</label> <select id="roleid" runat="server"></select>
    <asp:Button ID="Button1" runat="server" OnClick="Unnamed1_Click" Text="查询" />
    <asp:Button runat="server" OnClick="Unnamed2_Click" Text="全部" />
    <%-- day: 自该日起没有登录过的学员 (Base_SysLoginlog) --%>
    <table id="table1" class="grid">
        <thead><tr><th>编号</th><th>姓名</th><th>邮箱</th><th>电话</th><th>角色</th><th>部门</th><th>注册时间</th><th>最后登录</th><th>未登录天数</th></tr></thead>
        <tbody><%= TableHtml %></tbody>
    </table>
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
