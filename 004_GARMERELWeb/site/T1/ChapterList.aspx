<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.T1.ChapterList" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>章节练习</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p>共 <%=SumCount %> 题</p>
    <div id="questions"><%=QuestionHtml %></div>
</form>
</body>
</html>
