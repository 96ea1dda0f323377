<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Face.WebForm1" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>人脸比对</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <table class="frm">
        <tr><th>采集照片</th><th>验证照片</th></tr>
        <tr><td><img id="faceImg" src="<%=faceImg %>" alt="" style="max-width:240px" /></td><td><img id="purl" src="<%=purl %>" alt="" style="max-width:240px" /></td></tr>
    </table>
    <a href="Face.aspx">返回</a>
</form>
</body>
</html>
