<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.DataStatistics.StuLiveReview" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>直播评价</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <table class="grid">
        <thead><tr><th>直播</th><th>姓名</th><th>学号</th><th>评分</th><th>评价</th><th>时间</th></tr></thead>
        <tbody><%= TableHtml %></tbody>
    </table>
</form>
</body>
</html>
