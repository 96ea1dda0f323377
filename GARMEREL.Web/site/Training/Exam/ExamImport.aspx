<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.ExamImport" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>Excel 导入试题</title></head>
<body>
<form id="myForm" runat="server" method="post" enctype="multipart/form-data">
    <%-- 上传后页面返回 "0|出错题号|编号", 导入的试题在 ExamImport_List.aspx 确认 --%>
    <label for="FileUpload1">试题 Excel 文件</label> <asp:FileUpload ID="FileUpload1" runat="server" />
    <input type="submit" value="导入" />
    <a href="ExamImport_List.aspx">查看导入的试题</a>
</form>
</body>
</html>
