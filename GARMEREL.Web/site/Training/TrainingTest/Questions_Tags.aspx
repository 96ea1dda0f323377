<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.TrainingTest.Questions_Tags" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>试题标签</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <input type="hidden" id="txtResult_Id" runat="server" />
    <p><label for="txtResult_Discription">标签</label></p>
    <textarea id="txtResult_Discription" runat="server" rows="4" cols="50"></textarea>
    <p><asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" /></p>
</form>
</body>
</html>
