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
    // 公众号设置: SetMenu.ashx (dotype=GetToken) 用 AppId/AppSecret 向微信取 access_token, 取到时把它们存进 WeiXinConfig.xml (本页、回复都从那里取), 取不到答 -1 开头
    function saveAccount() {
        post("/WeiXin/SetMenu.ashx", { dotype: "GetToken", appId: document.getElementById("appId").value, appSecret: document.getElementById("appSecret").value }, function (r) {
            document.getElementById("accountResult").innerHTML = r.indexOf("-1") == 0 ? "AppId 或 AppSecret 不正确" : "已保存";
        });
    }
    // 同步用户信息: CreateWeiXinUserInfo.ashx 按消息里的 openid 从微信取用户的昵称、头像等, 答 1 成功
    function syncUsers() {
        post("/WeiXin/CreateWeiXinUserInfo.ashx", {}, function (r) { document.getElementById("syncResult").innerHTML = r == "1" ? "同步完成" : r; });
    }
    // 一键回复 24 小时内所有未回复的用户
    function speedyAnswer() {
        post("/WeiXin/SpeedyAnswerInfomation.ashx", { aC: document.getElementById("aC").value }, function (r) { document.getElementById("speedyResult").innerHTML = r; });
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p><label for="appId">AppId</label> <input type="text" id="appId" /> <label for="appSecret">AppSecret</label> <input type="text" id="appSecret" /> <input type="button" value="保存公众号设置" onclick="saveAccount()" /> <span id="accountResult"></span></p>
    <p><input type="button" value="同步用户信息" onclick="syncUsers()" /> <span id="syncResult"></span></p>
    <%=pageHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
    <p><label for="aC">回复内容</label><br /><textarea id="aC" rows="3" cols="60"></textarea> <input type="button" value="一键回复" onclick="speedyAnswer()" /> <span id="speedyResult"></span></p>
</form>
</body>
</html>
