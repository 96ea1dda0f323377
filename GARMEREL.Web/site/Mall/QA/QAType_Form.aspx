<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Mall.QA.QAType_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>问答板块</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p><label for="QAType_PrantId">上级板块</label> <select id="QAType_PrantId" runat="server"></select></p>
    <p><label for="QAType_Name">板块名称</label> <input type="text" id="QAType_Name" runat="server" /></p>
    <p><label for="QAType_Order">排序</label> <input type="text" id="QAType_Order" runat="server" /></p>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" />
</form>
</body>
</html>
