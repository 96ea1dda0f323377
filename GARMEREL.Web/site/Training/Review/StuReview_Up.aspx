<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Review.StuReview_Up" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>提交作业</title>
<script type="text/javascript">
    function uplaod(key, cid) { location.href = "StuReview_UpForm.aspx?key=" + key + "&cid=" + cid; }
    function bianji(id, key, cid) { location.href = "StuReview_UpForm.aspx?id=" + id + "&key=" + key + "&cid=" + cid; }
</script>
</head>
<body>
<form id="form1" runat="server" method="post">
    <table class="grid">
    <% foreach (CalroTra.Models.PRINOVIO_Review r in list) { %>
        <tr><td><%= r.PRINOVIO_Review_Name %></td><td><%= r.PRINOVIO_Review_sudate.ToString("yyyy-MM-dd") %> ~ <%= r.PRINOVIO_Review_eudate.ToString("yyyy-MM-dd") %></td><td><%= r.PRINOVIO_Review_Description %></td><td><%= GetBtn(r) %></td></tr>
    <% } %>
    </table>
</form>
</body>
</html>
