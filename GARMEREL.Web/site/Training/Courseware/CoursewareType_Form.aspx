<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Courseware.CoursewareType_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>课件分类</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <table>
        <tr><th>上级分类</th><td><select id="CoursewareType_ParentId" runat="server"></select></td></tr>
        <tr><th>分类名称</th><td><input type="text" id="CoursewareType_CtName" runat="server" /></td></tr>
        <tr><th>排序</th><td><input type="text" id="CoursewareType_SortCode" runat="server" /></td></tr>
        <tr><th></th><td><label><input type="checkbox" id="isChapter" runat="server" />章节</label> <label><input type="checkbox" id="isTrial" runat="server" />试听</label></td></tr>
    </table>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" />
</form>
</body>
</html>
