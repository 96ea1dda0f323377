<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.UserStudents.UserStudent_Index" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>学员</title></head>
<body>
<form id="form1" runat="server" method="post">
<p><a href="/Training/UserStudents/AddUserForm.aspx" target="right">导入学员</a> | <a href="/Training/UserStudents/UserStudent_select.aspx" target="right">查询</a> | <a href="/Training/UserStudents/StudentStatus.aspx?isok=ok" target="right">学习状态</a> | <a href="/RMBase/SysOrg/StuPrint.aspx" target="_blank">打印档案</a></p>
<table width="100%"><tr>
<td valign="top" width="220"><iframe name="left" src="/Training/UserStudents/UserStudent_Left.aspx" width="100%" height="600" frameborder="0"></iframe></td>
<td valign="top"><iframe name="right" src="/Training/UserStudents/UserStudent_List.aspx" width="100%" height="600" frameborder="0"></iframe></td>
</tr></table>
</form>
</body>
</html>
