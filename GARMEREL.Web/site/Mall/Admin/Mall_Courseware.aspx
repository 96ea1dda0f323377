<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.Admin.Mall_Courseware" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>商城课件</title></head>
<body>
<form id="form1" runat="server" method="post">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <p><label for="like">查询条件</label> <select name="like" id="like"><option value="1">课件名称</option><option value="2">讲师</option></select>
       <label for="getby">关键字</label> <input type="text" name="getby" id="getby" /> <input type="submit" value="查询" /></p>
    <%= wintable %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
