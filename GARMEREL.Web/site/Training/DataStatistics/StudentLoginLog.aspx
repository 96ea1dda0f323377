<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.DataStatistics.StudentLoginLog" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>学员登录日志</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="start">登录日期 从</label> <input type="text" id="start" runat="server" />
    <label for="end">到</label> <input type="text" id="end" runat="server" />
    <asp:LinkButton ID="LinkButton1" runat="server" OnClick="Unnamed1_Click" Text="查询" />
    <%-- start/end: 登录日期 (默认今天) --%>
    <%= TableHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
