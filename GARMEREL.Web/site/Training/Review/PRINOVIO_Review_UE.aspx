<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Review.PRINOVIO_Review_UE" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>评审明细</title></head>
<body>
<form id="form1" runat="server" method="post">
    <table class="grid">
    <% if (ILIST != null) foreach (CalroTra.Models.PRINOVIO_Review_UE r in ILIST) { %>
        <tr><td><%= r.User_Name %></td><td><%= r.PRINOVIO_Review_UEVote %></td><td><%= r.PRINOVIO_Review_UEContent %></td><td><%= r.PRINOVIO_Review_UEDate %></td></tr>
    <% } %>
    </table>
</form>
</body>
</html>
