<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Courseware.Courseware_Script_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>课件脚本</title></head>
<body>
<form id="ScriptTB" runat="server" method="post" enctype="multipart/form-data">
    <input type="hidden" id="Script_path" runat="server" />
    <table class="frm">
        <tr><th>标题</th><td><input type="text" id="Script_Title" runat="server" /></td></tr>
        <tr><th>时间 (秒)</th><td><input type="text" id="Script_Time" runat="server" /></td></tr>
        <tr><th>上级</th><td><%=option %></td></tr>
        <tr><th>文档</th><td><%=officeoption %></td></tr>
        <tr><th>内容</th><td><textarea id="Script_Content" runat="server"></textarea></td></tr>
    </table>
    <input type="hidden" id="Script_Type" runat="server" value="知识点" />
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click">保存</asp:LinkButton>
</form>
</body>
</html>
