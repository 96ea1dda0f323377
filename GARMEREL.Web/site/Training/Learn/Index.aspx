<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.Index" %>
<%@ Register TagPrefix="uc" TagName="MobliePage" Src="~/UserControl/MobliePage.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>课程</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:MobliePage ID="PageControl1" runat="server" />
</form>
</body>
</html>
