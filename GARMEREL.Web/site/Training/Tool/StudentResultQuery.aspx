<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Tool.StudentResultQuery" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>学生成绩查询</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="ddl_resultType">考试</label> <asp:DropDownList ID="ddl_resultType" runat="server" />
    <label for="ddl_byClass">班级</label> <asp:DropDownList ID="ddl_byClass" runat="server" />
    <input type="button" value="查询" onclick="location.href='StudentResultQuery.aspx?eK=' + encodeURIComponent(document.getElementById('ddl_resultType').value) + '&cK=' + encodeURIComponent(document.getElementById('ddl_byClass').value)" />
    <%= TableHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
