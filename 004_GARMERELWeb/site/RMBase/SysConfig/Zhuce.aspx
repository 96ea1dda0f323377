<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.RMBase.SysConfig.Zhuce" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <asp:FileUpload ID="FileUpload1" runat="server" />
    <asp:Button ID="Button2" runat="server" />
    <asp:Button ID="Button1" runat="server" OnClick="Button1_Click" />
    <input type="text" id="web_name" runat="server" />
    <input type="text" id="anzhuang_url" runat="server" />
    <asp:FileUpload ID="FileUpload2" runat="server" />
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" />
</form>
</body>
</html>
