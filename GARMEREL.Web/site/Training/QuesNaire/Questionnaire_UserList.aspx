<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.QuesNaire.Questionnaire_UserList" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>答卷人</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="txt_Search">答卷人</label> <input type="text" id="txt_Search" runat="server" />
    <asp:LinkButton ID="lbtSearch" runat="server" OnClick="lbtSearch_Click" Text="查询" />
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <%= TableHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
