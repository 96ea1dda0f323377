<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.ExampaperType_Statistics" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>按知识分类统计答题</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="ZSlist">知识分类</label> <select id="ZSlist" runat="server"></select>
    <asp:Button ID="selectbutton" runat="server" OnClick="select_Click" Text="查询" />
    <table id="table1" class="grid">
        <thead><tr><th>知识分类</th><th>答对次数</th><th>答错次数</th><th>题数</th></tr></thead>
        <tbody><%= dthtml %></tbody>
    </table>
</form>
</body>
</html>
