<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.ImportCardReader" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>读卡机成绩导入</title>
<script type="text/javascript">
    // 代码写出的提示 (showWarningMsg(文字)) 用对话框显示
    function showWarningMsg(msg) { alert(msg); }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <%-- Excel (Sheet1): 考号 (学员编号 User_Code), t1, t2, ... 各题答案; 选考试计划后选试卷, 上传后成绩进入 PRINOVIO_Result --%>
    <asp:ScriptManager ID="ScriptManager1" runat="server" />
    <asp:UpdatePanel ID="UpdatePanel1" runat="server"><ContentTemplate></ContentTemplate></asp:UpdatePanel>
    <label for="Plan_Name">考试计划</label>: <asp:DropDownList ID="Plan_Name" runat="server" AutoPostBack="true" OnSelectedIndexChanged="ddlselplan_SelectedIndexChanged" />
    <label for="Exam_Name">试卷</label>: <select id="Exam_Name" runat="server"></select>
    <label for="file">读卡机 Excel 文件</label> <input type="file" id="file" runat="server" />
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="导入" />
</form>
</body>
</html>
