<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Finance.Finflow_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>财务流水</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <p><label for="Finance_Account_UserName">操作人</label> <input type="text" name="Finance_Account_UserName" id="Finance_Account_UserName" value="<%= HttpUtility.HtmlAttributeEncode(Request["Finance_Account_UserName"]) %>" />
       <label for="Finance_Account_Date">日期</label> <input type="text" name="Finance_Account_Date" id="Finance_Account_Date" value="<%= HttpUtility.HtmlAttributeEncode(Request["Finance_Account_Date"]) %>" placeholder="yyyy-MM-dd" />
       <input type="submit" value="查询" /></p>
    <%=wintable %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
