<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.UserStudents.AddUserForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>导入学员</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
<h3>从 Excel 导入学员</h3>
<p><a href="/Training/UserStudents/DownExcel.ashx">下载导入模板</a> (第一个工作表 Sheet1 的列: 用户名, 密码, 姓名, 工号或学号, 性别, 邮箱, 电话号码, 部门, 角色 ...)</p>
<p><label for="file">Excel 文件</label> <input type="file" id="file" runat="server" /> <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="导入" /></p>
</form>
</body>
</html>
