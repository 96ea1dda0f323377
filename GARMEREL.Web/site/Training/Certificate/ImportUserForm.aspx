<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Certificate.ImportUserForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>导入证书人员</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p><label for="file">Excel 文件 (Sheet1, 列: 登录名, 姓名, 证书编号, 颁发日期)</label> <input type="file" id="file" runat="server" /></p>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click">导入</asp:LinkButton>
</form>
</body>
</html>
