<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Affichet.Affichet_List" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>通知公告</title>
<script type="text/javascript">
    // 查看公告
    document.addEventListener("click", function (e) {
        var a = e.target.closest ? e.target.closest(".linkDetail") : null;
        if (a) window.open("/Mall/Affichet/M_Affichet_Info.aspx?affid=" + encodeURIComponent(a.getAttribute("data")));
    });
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <%=pageHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
