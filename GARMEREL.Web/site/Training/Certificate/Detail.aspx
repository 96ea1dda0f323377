<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Certificate.Detail" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>证书</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <%= str %>
</form>
</body>
</html>
