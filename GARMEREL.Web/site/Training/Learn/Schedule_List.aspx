<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.Schedule_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>学习进度</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="PRINOVIO_TrainingPlan">培训计划</label> <select id="PRINOVIO_TrainingPlan" runat="server"></select>
    <label for="Searchwhere">查询条件</label> <select id="Searchwhere" runat="server"></select>
    <input type="text" id="txt_Search" runat="server" title="查询内容" />
    <label for="orgid">部门</label> <select id="orgid" runat="server"></select>
    <asp:LinkButton ID="lbtSearch" runat="server" OnClick="lbtSearch_Click" Text="查询" />
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <%=cstable %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
