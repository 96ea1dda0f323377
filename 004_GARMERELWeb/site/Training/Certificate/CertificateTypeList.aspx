<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Certificate.CertificateTypeList" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>证书类型</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <a href="/Training/Certificate/CertificateTypeForm.aspx">新增类型</a>
    <table class="grid" id="certTypes"><thead><tr><th>类型名称</th><th style="display:none">编号</th><th>证书数</th></tr></thead><tbody><%= TableTree_CoursewareType %></tbody></table>
</form>
</body>
</html>
