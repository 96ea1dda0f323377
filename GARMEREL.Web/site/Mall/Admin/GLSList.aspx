<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.Admin.GLSList" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>其他信息列表</title></head>
<body>
<form id="form1" runat="server" method="post">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <%= wintable %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
