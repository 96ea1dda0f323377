<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Certificate.UnderlineUser_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <input type="text" id="C_u_code" runat="server" />
    <input type="text" id="C_loginname" runat="server" />
    <input type="text" id="C_name" runat="server" />
    <input type="text" id="C_password" runat="server" />
    <input type="text" id="C_enname" runat="server" />
    <select id="C_cid" runat="server"></select>
    <input type="text" id="C_identitycard" runat="server" />
    <select id="C_sex" runat="server"></select>
    <input type="text" id="C_birthday" runat="server" />
    <input type="text" id="C_studylevel" runat="server" />
    <input type="text" id="C_u_polity" runat="server" />
    <input type="text" id="C_mobile" runat="server" />
    <input type="text" id="C_phone" runat="server" />
    <input type="text" id="C_email" runat="server" />
    <input type="text" id="C_u_zip" runat="server" />
    <input type="text" id="C_jiontime" runat="server" />
    <input type="text" id="C_c_code" runat="server" />
    <textarea id="C_desc" runat="server"></textarea>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click">保存</asp:LinkButton>
</form>
</body>
</html>
