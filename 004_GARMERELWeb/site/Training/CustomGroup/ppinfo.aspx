<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.CustomGroup.ppinfo" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>学习进度</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <%= pptable %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
