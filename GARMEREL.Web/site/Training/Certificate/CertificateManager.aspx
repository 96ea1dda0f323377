<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Certificate.CertificateManager" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>证书管理</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <iframe id="certType" src="/Training/Certificate/Certificate_Type.aspx" style="width:20%;height:600px;float:left" frameborder="0"></iframe>
    <iframe id="certList" name="certList" src="/Training/Certificate/Certificate_List.aspx" style="width:78%;height:600px;float:left" frameborder="0"></iframe>
</form>
</body>
</html>
