<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.ResourceLibrary.ResourceLibraryEdit" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>编辑资源</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <table>
        <tr><th>名称</th><td><input type="text" id="Resource_Name" runat="server" /></td></tr>
        <tr><th>分类</th><td><select id="Resource_TypeID" runat="server"></select></td></tr>
        <tr><th>用途</th><td><select id="Resource_Code" runat="server"><option value="1">编辑</option><option value="2">在线播放</option></select></td></tr>
        <tr><th>显示</th><td><select id="Resource_IsShow" runat="server"><option value="1">是</option><option value="0">否</option></select></td></tr>
        <tr><th>大小(M)</th><td><input type="text" id="Resource_FileSize" runat="server" /> 类型 <input type="text" id="Resource_FilePostfix" runat="server" /></td></tr>
        <tr><th>使用次数</th><td><input type="text" id="Resource_UseCount" runat="server" /> 下载次数 <input type="text" id="Resource_DownCount" runat="server" /></td></tr>
    </table>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" />
</form>
</body>
</html>
