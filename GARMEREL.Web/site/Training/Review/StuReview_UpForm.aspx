<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Review.StuReview_UpForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>提交作业</title>
<script type="text/javascript">
    // 选文件后上传到 StuReview_Add.ashx, 返回的地址存入作品地址
    function upfile(input) {
        var fd = new FormData(); fd.append("file", input.files[0]);
        var x = new XMLHttpRequest(); x.open("POST", "StuReview_Add.ashx");
        x.onload = function () { document.getElementById("PRINOVIO_Review_UploadURL").value = x.responseText; };
        x.send(fd);
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    作品名 <input type="text" id="PRINOVIO_Review_UploadNmae" runat="server" />
    作品文件 <input type="file" onchange="upfile(this)" />
    <input type="hidden" id="PRINOVIO_Review_UploadURL" runat="server" />
    <%= str_OutputHtml %>
    <input type="hidden" id="AppendProperty_value" runat="server" />
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click">提交</asp:LinkButton>
</form>
</body>
</html>
