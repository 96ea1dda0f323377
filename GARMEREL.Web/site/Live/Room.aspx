<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Live.Room" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%=liveName %></title>
<script type="text/javascript">
    var room = { key: "<%=roomId %>", id: "<%=item.LiveTelecast_CreateUserId %>", name: "<%=HttpUtility.JavaScriptStringEncode(item.LiveTelecast_CreateUserName ?? "") %>",
        manager: "<%=item.LiveTelecast_CreateUserId == LiveTelecast_TeacherId ? 1 : 0 %>", video: <%=IsVideo %> };
    function ajax(method, url, body, done) {
        var x = new XMLHttpRequest();
        x.open(method, url);
        if (body) x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        x.onload = function () { done(x.responseText); };
        x.send(body);
    }
    function esc(s) { var d = document.createElement("div"); d.innerText = s == null ? "" : s; return d.innerHTML; }
    // 在线名单: 每 10 秒报到一次, 同时取 20 秒内报到过的人
    function online() {
        ajax("GET", "/LiveTelecast/LiveTransferData.ashx?key=" + room.key + "&id=" + encodeURIComponent(room.id) + "&name=" + encodeURIComponent(room.name) + "&login=" + room.manager, null, function (r) {
            var d = JSON.parse(r), h = "";
            if (d.data) for (var i = 0; i < d.data.length; i++) h += "<li>" + esc(d.data[i].Name) + (d.data[i].IsManager == 1 ? " (主讲)" : "") + "</li>";
            document.getElementById("onlineList").innerHTML = h;
        });
    }
    // 互动: 发言交给 AjaxInteract.ashx, 记录由 GetLiveHistory.ashx 取
    function loadHistory() {
        ajax("GET", "/LiveTelecast/GetLiveHistory.ashx?key=" + room.key, null, function (r) {
            var d = JSON.parse(r), h = "";
            if (d.data) for (var i = 0; i < d.data.length; i++) h += "<li><b>" + esc(d.data[i].LiveInteract_UserName) + "</b>: " + esc(d.data[i].LiveInteract_Context) + "</li>";
            document.getElementById("chatList").innerHTML = h;
        });
    }
    function say() {
        var t = document.getElementById("chatText");
        if (t.value == "") return;
        ajax("POST", "/LiveTelecast/AjaxInteract.ashx", "key=" + room.key + "&context=" + encodeURIComponent(t.value), function (r) {
            if (r == "2") alert("请先登录再发言"); else { t.value = ""; loadHistory(); }
        });
    }
    window.onload = function () { online(); loadHistory(); setInterval(online, 10000); setInterval(loadHistory, 5000); };
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h2><%=LiveTelecast_Name %></h2>
    <p>开始时间: <%=LiveTelecast_StartDate %></p>
    <div id="player"><%=IsVideo == "true" ? "<video id=\"liveVideo\" controls autoplay></video>" : "" %></div>
    <div style="float:right;width:30%">
        <h4>在线</h4><ul id="onlineList"></ul>
    </div>
    <h4>互动</h4>
    <ul id="chatList"></ul>
    <label for="chatText">发言</label> <input type="text" id="chatText" /> <input type="button" value="发送" onclick="say()" />
</form>
</body>
</html>
