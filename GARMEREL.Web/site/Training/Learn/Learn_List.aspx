<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.Learn_List" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%=examPlanName %></title><script src="/Template/default/tpl.js"></script></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h2 class="plan_name"><%=examPlanName %></h2>
    <%=cstable %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
