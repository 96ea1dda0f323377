<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Tool.CountAnswerNum" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>答卷统计</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <p>从 <input type="text" id="start" runat="server" /> 到 <input type="text" id="end" runat="server" /> (如 2024-01-01)
       <asp:Button ID="lbtSearch" runat="server" Text="查询" /></p>
    <%= tabHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
