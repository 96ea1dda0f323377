<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.ExamStatisticsListByUserGroup" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>用户组考试统计</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    良好分: <input type="text" id="goodScore" runat="server" value="60" />
    优秀分: <input type="text" id="fineScore" runat="server" value="80" />
    特优分: <input type="text" id="bestScore" runat="server" value="90" />
    <asp:LinkButton ID="btnQuery" runat="server" OnClick="btnQuery_Click" Text="统计" />
    <%= PageHtml %>
</form>
</body>
</html>
