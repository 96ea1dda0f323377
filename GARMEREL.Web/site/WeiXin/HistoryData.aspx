<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.WeiXin.HistoryData" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>聊天记录</title>
<script src="/Template/default/tpl.js"></script>
<script type="text/javascript">
    function nofind(img) { img.src = "/WeiXin/Images/defualtUserImg.gif"; img.onerror = null; }
    // 回复该用户 (客服消息)
    function answer() {
        post("/WeiXin/AnswerInfomationByUser.ashx", { aS: document.getElementById("aS").value, tK: "<%=token %>", dI: "<%=toUser %>" }, function (r) {
            if (r == "0") location.reload(); else document.getElementById("answerResult").innerHTML = r == "-2" ? "超过 24 小时, 不能回复" : r;
        });
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <ul><%=pageHtml %></ul>
    <p><label for="aS">回复内容</label><br /><textarea id="aS" rows="3" cols="60"></textarea> <input type="button" value="回复" onclick="answer()" /> <span id="answerResult"></span></p>
</form>
</body>
</html>
