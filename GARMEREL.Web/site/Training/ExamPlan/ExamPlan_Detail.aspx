<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.ExamPlan.ExamPlan_Detail" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>考试计划详情</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <%=panbase %>
    <table class="grid"><thead><tr><td>类别</td><td>名称</td></tr></thead><tbody><%=getuserlist %></tbody></table>
    <table class="grid"><thead><tr><td>试卷名称</td><td>试卷类型</td><td>时长</td><td>总分</td><td>及格分</td></tr></thead><tbody><%=gecslist %></tbody></table>
</form>
</body>
</html>
