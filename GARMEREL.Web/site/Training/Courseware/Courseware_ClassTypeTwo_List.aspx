<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Courseware.Courseware_ClassTypeTwo_List" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>二级课件分类</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p><label for="str">二级课件分类</label></p>
    <textarea id="str" runat="server" rows="6" cols="60"></textarea>
    <p><asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" /></p>
    <%= alert %>
</form>
</body>
</html>
