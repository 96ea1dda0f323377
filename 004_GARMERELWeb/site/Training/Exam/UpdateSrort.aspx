<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.UpdateSrort" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <select id="examtype" runat="server"></select>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="移动到所选分类" />
</form>
</body>
</html>
