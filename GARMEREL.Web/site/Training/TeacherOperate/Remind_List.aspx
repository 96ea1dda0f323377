<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.TeacherOperate.Remind_List" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>提醒</title></head>
<body>
<form id="form1" runat="server" method="post">
    <%= TableHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
