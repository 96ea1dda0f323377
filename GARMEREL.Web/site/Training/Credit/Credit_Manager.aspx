<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Credit.Credit_Manager" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>学分</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <iframe id="creditLeft" src="/Training/Credit/Credit_Left.aspx" style="width:20%;height:600px;float:left" frameborder="0"></iframe>
    <iframe id="creditList" name="creditList" src="/Training/Credit/Credit_List.aspx" style="width:78%;height:600px;float:left" frameborder="0"></iframe>
</form>
</body>
</html>
