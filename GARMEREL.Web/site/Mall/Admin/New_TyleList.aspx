<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.Admin.New_TyleList" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>新闻分类</title></head>
<body>
<form id="form1" runat="server" method="post">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <table id="dnd-example" class="grid"><%= TableTree_CoursewareType %></table>
</form>
</body>
</html>
