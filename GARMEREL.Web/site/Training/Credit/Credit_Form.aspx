<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Credit.Credit_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>学分</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    学分 <input type="text" id="Credit" runat="server" />
    说明 <textarea id="CreditExplain" runat="server"></textarea>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click">保存</asp:LinkButton>
</form>
</body>
</html>
