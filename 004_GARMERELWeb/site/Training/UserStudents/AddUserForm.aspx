<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.UserStudents.AddUserForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Import students</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
<h3>Import students from Excel</h3>
<p><a href="/Training/UserStudents/DownExcel.ashx">Download the template</a> (Sheet1: 用户名, 密码, 姓名, 工号或学号, 性别, 邮箱, 电话号码, 部门, 角色 ...)</p>
<p><input type="file" id="file" runat="server" /> <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="Import" /></p>
</form>
</body>
</html>
