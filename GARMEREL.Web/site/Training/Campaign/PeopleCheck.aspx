<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Campaign.PeopleCheck" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><meta name="viewport" content="width=device-width" /><title><%= title %> 签到</title></head>
<body>
<form id="form1" runat="server" method="post">
    <asp:ScriptManager ID="ScriptManager1" runat="server" EnablePartialRendering="false" />
    <h3><%= title %></h3>
    手机号 <input type="text" id="user" runat="server" />
    姓名 <input type="text" id="Name" runat="server" />
    性别 <select id="sex" runat="server"><option value="男">男</option><option value="女">女</option></select>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click">签到</asp:LinkButton>
</form>
</body>
</html>
