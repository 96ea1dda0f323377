<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.CorrectExam_Import" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>导入考试成绩</title></head>
<body>
<form id="myForm" runat="server" method="post" enctype="multipart/form-data">
    <%-- 打开方式: CorrectExam_Import.aspx?ExamKey=试卷编号&passmark=及格分; Excel (Sheet1): 登录账户, 学员姓名, 成绩, 总分, 考试计划名称, 备注; 导入的成绩在 CorrectExam_List.aspx --%>
    <input type="hidden" id="txtExamKey" runat="server" />
    <input type="hidden" id="txtpassmark" runat="server" />
    <input type="hidden" name="ExamKey" value="<%= HttpUtility.HtmlAttributeEncode(txtExamKey.Value) %>" />
    <input type="hidden" name="passmark" value="<%= HttpUtility.HtmlAttributeEncode(txtpassmark.Value) %>" />
    <label for="FileUpload1">成绩 Excel 文件</label> <asp:FileUpload ID="FileUpload1" runat="server" /> <a href="/Training/Campaign/DownPeopleScoreExcel.ashx">下载导入模板</a>
    <input type="submit" value="导入" />
    <a href="CorrectExam_List.aspx">查看成绩</a>
</form>
</body>
</html>
