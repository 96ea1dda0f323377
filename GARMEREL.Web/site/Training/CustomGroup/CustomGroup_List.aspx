<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.CustomGroup.CustomGroup_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>自定义组</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <a href="/Training/CustomGroup/CustomGroup_Form.aspx">新增组</a> <a href="/Training/CustomGroup/CustomDist.aspx">分配课程</a> <a href="/Training/CustomGroup/postprogre.aspx">岗位学习进度</a>
    <table class="grid" id="customGroups"><thead><tr><th>组名</th><th style="display:none">编号</th><th>说明</th><th>课程数</th><th>可见范围</th></tr></thead><tbody><%= TableTree_CoursewareType %></tbody></table>
</form>
</body>
</html>
