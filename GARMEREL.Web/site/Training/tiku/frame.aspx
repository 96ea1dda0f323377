<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.tiku.frame" %>
<%@ Register TagPrefix="uc" TagName="mobile_foot" Src="~/UserControl/mobile_foot.ascx" %>
<%@ Register TagPrefix="uc" TagName="mobile_head" Src="~/UserControl/mobile_head.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width, initial-scale=1" /><title>题库</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:mobile_head ID="Head1" runat="server" />
    <iframe id="main" style="width:100%;height:80vh;border:0"></iframe>
    <script type="text/javascript">
        // 在本页打开 retURL 页面, 其余查询参数原样带上
        (function () {
            var p = {<%=prames %>}, q = [];
            for (var k in p) q.push(encodeURIComponent(k) + "=" + encodeURIComponent(p[k]));
            document.getElementById("main").src = "/Training/tiku/" + "<%=URL %>" + (q.length ? "?" + q.join("&") : "");
        })();
    </script>
    <uc:mobile_foot ID="Foot1" runat="server" />
</form>
</body>
</html>
