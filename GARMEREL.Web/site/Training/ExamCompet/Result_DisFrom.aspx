<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.ExamCompet.Result_DisFrom" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>成绩评语</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <input type="hidden" id="txtQuestions_Id" runat="server" />
    <p><label for="txtQuestions_Tags">评语</label></p>
    <textarea id="txtQuestions_Tags" runat="server" rows="5" cols="60"></textarea>
    <p><asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" /></p>
</form>
</body>
</html>
