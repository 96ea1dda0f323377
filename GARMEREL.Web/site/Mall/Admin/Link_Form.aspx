<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.Admin.Link_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>友情链接</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p><label for="title">标题</label> <input type="text" id="title" runat="server" /></p>
    <p><label for="link">链接</label> <input type="text" id="link" runat="server" /></p>
    <p><label for="Sort">排序</label> <input type="text" id="Sort" runat="server" /></p>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" />
</form>
</body>
</html>
