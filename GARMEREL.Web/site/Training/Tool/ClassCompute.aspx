<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Tool.ClassCompute" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>班级成绩统计</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    统计批次 <select id="ddl_byExam" runat="server"></select>
    及格线 <input type="text" id="input_Pass" runat="server" />
    良好线 <input type="text" id="input_Good" runat="server" />
    优秀线 <input type="text" id="input_Fine" runat="server" />
    特优线 <input type="text" id="input_BestFine" runat="server" />
    <asp:Button ID="submitBtn" runat="server" OnClick="submitBtn_Click" Text="统计" />
</form>
</body>
</html>
