<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Review.PRINOVIO_Review_UE_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>评审</title></head>
<body>
<form id="form1" runat="server" method="post">
    推荐 <select id="PRINOVIO_Review_UEVote" runat="server"></select>
    评语 <textarea id="PRINOVIO_Review_UEContent" runat="server"></textarea>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click">保存</asp:LinkButton>
</form>
</body>
</html>
