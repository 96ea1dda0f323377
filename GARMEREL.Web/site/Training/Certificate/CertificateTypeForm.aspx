<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Certificate.CertificateTypeForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>证书类型</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    上级类型 <select id="CertificateType_ParentId" runat="server"></select>
    类型名称 <input type="text" id="CertificateType_Name" runat="server" />
    说明 <input type="text" id="CertificateType_Discription" runat="server" />
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click">保存</asp:LinkButton>
</form>
</body>
</html>
