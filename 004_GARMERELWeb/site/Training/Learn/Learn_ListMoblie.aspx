<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Learn.Learn_ListMoblie" %>
<%@ Register TagPrefix="uc" TagName="mobile_head" Src="~/UserControl/mobile_head.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:mobile_head ID="Head1" runat="server" />
</form>
</body>
</html>
