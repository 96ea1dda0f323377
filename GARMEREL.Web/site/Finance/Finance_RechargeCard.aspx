<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Finance.Finance_RechargeCard" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>充值卡充值</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p>账号: <%=useraccount %></p>
    <table class="frm">
        <tr><th><label for="Card_ID">卡号：</label></th><td><input type="text" id="Card_ID" runat="server" /></td></tr>
        <tr><th><label for="Card_Pwd">密码：</label></th><td><input type="text" id="Card_Pwd" runat="server" /></td></tr>
    </table>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="充值" />
</form>
</body>
</html>
