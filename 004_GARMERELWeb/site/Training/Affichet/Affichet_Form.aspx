<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Affichet.Affichet_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>发布公告</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p>标题 <input type="text" id="Affichet_Name" runat="server" style="width:400px" /></p>
    <p>内容<br /><textarea id="Affichet_Content" runat="server" rows="10" cols="80"></textarea></p>
    <p>接收人<br /><%=UserOptions %></p>
    <p><input type="submit" value="发布" /> <a href="/Training/Affichet/Affichet_List.aspx">返回</a></p>
</form>
</body>
</html>
