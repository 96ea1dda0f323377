<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.Admin.New_Form" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <input type="text" id="N_title" runat="server" />
    <select id="N_type" runat="server"></select>
    <input type="text" id="N_Author" runat="server" />
    <input type="text" id="N_Source" runat="server" />
    <select id="N_Recommend" runat="server"><option value="0">不推荐</option><option value="1">推荐</option></select>
    <input type="text" id="N_Number" runat="server" value="0" />
    <asp:FileUpload ID="FileUpload1" runat="server" />
    <input type="text" id="mate" runat="server" />
    <textarea id="N_cantent" runat="server"></textarea>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" />
</form>
</body>
</html>
