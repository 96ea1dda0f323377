<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Credit.Integra_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>积分</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    积分 <input type="text" id="Integra" runat="server" />
    说明 <textarea id="IntegraExplain" runat="server"></textarea>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click">保存</asp:LinkButton>
</form>
</body>
</html>
