<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.ExamHistory" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>考试记录</title></head>
<body>
<form id="form1" runat="server" method="post">
    <label for="ddl_PpType">考试类型</label> <asp:DropDownList ID="ddl_PpType" runat="server" />
    <asp:Button ID="btnQuery" runat="server" Text="查询" />
    <%= TableHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
