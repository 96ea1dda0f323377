<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Exam.CoursewareExam_List" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>课件练习</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <%= fileShares %>
</form>
</body>
</html>
