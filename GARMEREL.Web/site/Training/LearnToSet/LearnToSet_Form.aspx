<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.LearnToSet.LearnToSet_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>学习设置</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="Set_IsOpen">状态</label> <select id="Set_IsOpen" runat="server"></select>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" />
</form>
</body>
</html>
