<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.jiabi.Options_From" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>特征选项</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <input type="hidden" id="option_id" runat="server" />
    <input type="hidden" id="feat_id" runat="server" />
    <input type="hidden" id="Questions_QtId" runat="server" />
    <table class="frm">
        <tr><th>选项1：</th><td><input type="text" id="option1" runat="server" /></td></tr>
        <tr><th>选项2：</th><td><input type="text" id="option2" runat="server" /></td></tr>
        <tr><th>选项3：</th><td><input type="text" id="option3" runat="server" /></td></tr>
        <tr><th>选项4：</th><td><input type="text" id="option4" runat="server" /></td></tr>
        <tr><th>选项5：</th><td><input type="text" id="option5" runat="server" /></td></tr>
        <tr><th>选项6：</th><td><input type="text" id="option6" runat="server" /></td></tr>
        <tr><th>选项7：</th><td><input type="text" id="option7" runat="server" /></td></tr>
        <tr><th>选项8：</th><td><input type="text" id="option8" runat="server" /></td></tr>
        <tr><th>选项9：</th><td><input type="text" id="option9" runat="server" /></td></tr>
        <tr><th>选项10：</th><td><input type="text" id="option10" runat="server" /></td></tr>
        <tr><th>选项11：</th><td><input type="text" id="option11" runat="server" /></td></tr>
        <tr><th>选项12：</th><td><input type="text" id="option12" runat="server" /></td></tr>
        <tr><th>选项13：</th><td><input type="text" id="option13" runat="server" /></td></tr>
        <tr><th>选项14：</th><td><input type="text" id="option14" runat="server" /></td></tr>
        <tr><th>选项15：</th><td><input type="text" id="option15" runat="server" /></td></tr>
        <tr><th>选项16：</th><td><input type="text" id="option16" runat="server" /></td></tr>
    </table>
    <asp:Button ID="btn_Save" runat="server" OnClick="btn_Save_Click" Text="保存" />
</form>
</body>
</html>
