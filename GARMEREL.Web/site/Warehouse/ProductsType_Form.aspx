<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Warehouse.ProductsType_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>产品种类</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p><label for="PT_FID">上级种类</label> <select id="PT_FID" runat="server"></select></p>
    <p><label for="PT_ID">编号</label> <input type="text" id="PT_ID" runat="server" /></p>
    <p><label for="PT_Name">名称</label> <input type="text" id="PT_Name" runat="server" /></p>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" />
</form>
</body>
</html>
