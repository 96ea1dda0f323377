<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Chapter.QuestionsErr_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>错题统计</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <table class="grid" id="table1">
        <thead><tr><th>题目</th><th>题型</th><th>章节</th><th>作答次数</th></tr></thead>
        <tbody><%=TableHtml %></tbody>
    </table>
</form>
</body>
</html>
