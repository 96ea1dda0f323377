<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Chapter.Chapter_frame" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>章节练习</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <iframe id="left" src="/Training/Chapter/Chapter_left.aspx" style="width:24%;height:600px;border:0"></iframe>
    <iframe id="right" name="right" src="/Training/Chapter/ChapterList.aspx" style="width:74%;height:600px;border:0"></iframe>
</form>
</body>
</html>
