<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Face.Face_List" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>人脸记录</title>
<script type="text/javascript">
    // 列表行用 $("#id").load(url) 取验证照片 (站点没有 jQuery, 这里只给 load)
    function $(sel) {
        return { load: function (url) {
            var x = new XMLHttpRequest();
            x.open("GET", url);
            x.onload = function () { document.getElementById(sel.substr(1)).innerHTML = x.responseText; };
            x.send();
        } };
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <%=pageHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
