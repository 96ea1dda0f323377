<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Live.Video" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>录像</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h3><%=HttpUtility.HtmlEncode(HttpUtility.UrlDecode(bookname ?? "")) %></h3>
    <video id="recVideo" controls="controls" style="max-width:100%" src="<%=HttpUtility.HtmlAttributeEncode(rid ?? "") %>"></video>
</form>
</body>
</html>
