<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Credit.Integra_Set" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>积分设置</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p>统计期间 <input type="text" id="Credit_Startdate" runat="server" /> - <input type="text" id="Credit_Enddate" runat="server" /></p>
    <p><label><input type="checkbox" id="Checkbox3" runat="server" />互动得积分</label></p>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click">保存</asp:LinkButton>
</form>
</body>
</html>
