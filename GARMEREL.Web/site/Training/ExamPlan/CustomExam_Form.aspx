<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.ExamPlan.CustomExam_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>自定义考试</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p><label for="CustomName">名称</label> <input type="text" id="CustomName" runat="server" /></p>
    <p><label for="FileUpload1">图标</label> <img id="Image1" runat="server" alt="" /> <asp:FileUpload ID="FileUpload1" runat="server" /></p>
    <p><label for="coursetype">试卷分类</label> <asp:DropDownList ID="coursetype" runat="server" AutoPostBack="true" OnSelectedIndexChanged="coursetype_SelectedIndexChanged" /></p>
    <p>试卷 (勾选)</p>
    <asp:CheckBoxList ID="cblExamPlan" runat="server" />
    <p><label for="Customdes">说明</label> <textarea id="Customdes" runat="server"></textarea></p>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" />
</form>
</body>
</html>
