<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.QuesNaire.Questionnaire_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>问卷</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p>问卷名称 <input type="text" id="Examination_Name" runat="server" /></p>
    <p>说明 <textarea id="Examination_Discription" runat="server"></textarea></p>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" />
</form>
</body>
</html>
