<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Courseware.Courseware_Script_Zhishi" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%=title %></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h2 id="title"><%=title %></h2>
    <div id="content"><%=content %></div>
</form>
</body>
</html>
