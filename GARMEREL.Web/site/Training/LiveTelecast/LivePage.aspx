<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.LiveTelecast.LivePage" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%=LiveName %></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <iframe id="eduppss" runat="server" style="width:100%;height:640px;border:0" allowfullscreen="allowfullscreen"></iframe>
    <div id="msgshow" runat="server" style="display:none"><%=msg %></div>
</form>
</body>
</html>
