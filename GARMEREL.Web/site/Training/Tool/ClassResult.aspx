<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Tool.ClassResult" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>班级成绩</title></head>
<body>
<form id="form1" runat="server" method="post">
    <label for="ddl_QueryType">考试</label> <asp:DropDownList ID="ddl_QueryType" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddl_QueryType_SelectedIndexChanged" />
    <%= PageHtml %>
</form>
</body>
</html>
