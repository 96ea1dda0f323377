<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.ExamPlan.CustomExam_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p>名称 <input type="text" id="CustomName" runat="server" /></p>
    <p>图标 <img id="Image1" runat="server" alt="" /> <asp:FileUpload ID="FileUpload1" runat="server" /></p>
    <p>试卷分类 <asp:DropDownList ID="coursetype" runat="server" AutoPostBack="true" OnSelectedIndexChanged="coursetype_SelectedIndexChanged" /></p>
    <asp:CheckBoxList ID="cblExamPlan" runat="server" />
    <p>说明 <textarea id="Customdes" runat="server"></textarea></p>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" />
</form>
</body>
</html>
