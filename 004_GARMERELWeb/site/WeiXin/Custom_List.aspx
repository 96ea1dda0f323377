<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.WeiXin.Custom_List" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>微信客服消息</title>
<script src="/Template/default/tpl.js"></script>
<script type="text/javascript">
    // 查看记录 / 回复: 都到该用户的聊天记录页 (页上有回复框)
    document.addEventListener("click", function (e) {
        var a = e.target.closest ? e.target.closest(".getHistory,.toAnswer") : null;
        if (!a) return;
        var h = a.className == "getHistory" ? a : a.parentNode.querySelector(".getHistory");
        location.href = "/WeiXin/HistoryData.aspx?key=" + encodeURIComponent(h.getAttribute("data"));
    });
    // 一键回复 24 小时内所有未回复的用户
    function speedyAnswer() {
        post("/WeiXin/SpeedyAnswerInfomation.ashx", { aC: document.getElementById("aC").value }, function (r) { document.getElementById("speedyResult").innerHTML = r; });
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <%=pageHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
    <p><textarea id="aC" rows="3" cols="60"></textarea> <input type="button" value="一键回复" onclick="speedyAnswer()" /> <span id="speedyResult"></span></p>
</form>
</body>
</html>
