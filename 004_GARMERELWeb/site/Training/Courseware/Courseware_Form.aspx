<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Courseware.Courseware_Form" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <asp:FileUpload ID="FileUpload1" runat="server" />
    <input type="text" id="Courseware_CsName" runat="server" />
    <select id="Courseware_Pattern" runat="server"></select>
    <select id="Courseware_CtId" runat="server"></select>
    <input type="text" id="Courseware_SumDate" runat="server" />
    <input type="text" id="Courseware_Xuefen" runat="server" />
    <select id="Courseware_State" runat="server"></select>
    <input type="text" id="Courseware_SortNo" runat="server" />
    <input type="text" id="Courseware_CsTeacher" runat="server" />
    <input type="hidden" id="Courseware_CsTeacherId" runat="server" />
    <textarea id="Courseware_CsDiscription" runat="server"></textarea>
    <select id="dd_type" runat="server"></select>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" />
</form>
</body>
</html>
