<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.UpdateSrort" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>移动试题分类</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="examtype">试题分类</label> <select id="examtype" runat="server"></select>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="移动到所选分类" />
</form>
</body>
</html>
