<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.ImportCardReader" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>读卡机成绩导入</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <%-- Excel (Sheet1): 考号 (学员编号 User_Code), t1, t2, ... 各题答案; 选考试计划后选试卷, 上传后成绩进入 PRINOVIO_Result --%>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    考试计划: <asp:DropDownList ID="Plan_Name" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlselplan_SelectedIndexChanged" />
    试卷: <select id="Exam_Name" runat="server"></select>
    <input type="file" id="file" runat="server" />
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="导入" />
</form>
</body>
</html>
