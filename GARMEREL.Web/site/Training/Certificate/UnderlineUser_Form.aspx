<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Certificate.UnderlineUser_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>线下证书人员</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <table>
        <tr><th><label for="C_u_code">编号</label></th><td><input type="text" id="C_u_code" runat="server" /></td></tr>
        <tr><th><label for="C_loginname">登录名</label></th><td><input type="text" id="C_loginname" runat="server" /></td></tr>
        <tr><th><label for="C_name">姓名</label></th><td><input type="text" id="C_name" runat="server" /></td></tr>
        <tr><th><label for="C_password">密码</label></th><td><input type="text" id="C_password" runat="server" /></td></tr>
        <tr><th><label for="C_enname">英文名</label></th><td><input type="text" id="C_enname" runat="server" /></td></tr>
        <tr><th><label for="C_cid">证书</label></th><td><select id="C_cid" runat="server"></select></td></tr>
        <tr><th><label for="C_identitycard">身份证</label></th><td><input type="text" id="C_identitycard" runat="server" /></td></tr>
        <tr><th><label for="C_sex">性别</label></th><td><select id="C_sex" runat="server"></select></td></tr>
        <tr><th><label for="C_birthday">生日</label></th><td><input type="text" id="C_birthday" runat="server" /></td></tr>
        <tr><th><label for="C_studylevel">学历</label></th><td><input type="text" id="C_studylevel" runat="server" /></td></tr>
        <tr><th><label for="C_u_polity">政治面貌</label></th><td><input type="text" id="C_u_polity" runat="server" /></td></tr>
        <tr><th><label for="C_mobile">手机</label></th><td><input type="text" id="C_mobile" runat="server" /></td></tr>
        <tr><th><label for="C_phone">固定电话</label></th><td><input type="text" id="C_phone" runat="server" /></td></tr>
        <tr><th><label for="C_email">邮箱</label></th><td><input type="text" id="C_email" runat="server" /></td></tr>
        <tr><th><label for="C_u_zip">邮编</label></th><td><input type="text" id="C_u_zip" runat="server" /></td></tr>
        <tr><th><label for="C_jiontime">入职时间</label></th><td><input type="text" id="C_jiontime" runat="server" /></td></tr>
        <tr><th><label for="C_c_code">证书编号</label></th><td><input type="text" id="C_c_code" runat="server" /></td></tr>
        <tr><th><label for="C_desc">说明</label></th><td><textarea id="C_desc" runat="server"></textarea></td></tr>
    </table>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click">保存</asp:LinkButton>
</form>
</body>
</html>
