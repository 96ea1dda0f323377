<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.plan.Plan_Reports" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>培训计划报告</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <div class="plan"><%= panbase %></div>
    <table class="grid" id="users"><thead><tr><th>类别</th><th>参训人员</th></tr></thead><tbody><%= getuserlist %></tbody></table>
    <table class="grid" id="courses"><thead><tr><th>课程</th><th>学分</th><th>类型</th><th>周期(天)</th></tr></thead><tbody><%= gecslist %></tbody></table>
</form>
</body>
</html>
