<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.LiveTelecast.Live_Chairman" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>主持直播</title>
<script type="text/javascript">
    // 主讲的直播间: 以主讲身份 (login=1) 报到在线名单, 看和发互动
    var room = { key: "<%=item.LiveTelecast_Id %>", id: "<%=userid %>", name: "<%=HttpUtility.JavaScriptStringEncode(username) %>", video: <%=IsVideo %> };
    function ajax(method, url, body, done) {
        var x = new XMLHttpRequest();
        x.open(method, url);
        if (body) x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
        x.onload = function () { done(x.responseText); };
        x.send(body);
    }
    function esc(s) { var d = document.createElement("div"); d.innerText = s == null ? "" : s; return d.innerHTML; }
    function online() {
        ajax("GET", "/LiveTelecast/LiveTransferData.ashx?key=" + room.key + "&id=" + encodeURIComponent(room.id) + "&name=" + encodeURIComponent(room.name) + "&login=1", null, function (r) {
            var d = JSON.parse(r), h = "";
            if (d.data) for (var i = 0; i < d.data.length; i++) h += "<li>" + esc(d.data[i].Name) + "</li>";
            document.getElementById("onlineList").innerHTML = h;
        });
    }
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
        ajax("POST", "/LiveTelecast/AjaxInteract.ashx", "key=" + room.key + "&context=" + encodeURIComponent(t.value), function () { t.value = ""; loadHistory(); });
    }
    window.onload = function () { if (room.key == "") return; online(); loadHistory(); setInterval(online, 10000); setInterval(loadHistory, 5000); };
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h2><%=item.LiveTelecast_Name %></h2>
    <table class="frm">
        <tr><th>分类：</th><td><%=item.LiveTelecast_TypeName %></td></tr>
        <tr><th>讲师：</th><td><%=item.LiveTelecast_Teacher %></td></tr>
        <tr><th>观看对象：</th><td><%=item.LiveTelecast_UserGroupName %></td></tr>
        <tr><th>开始时间：</th><td><%=item.LiveTelecast_StartDate %></td></tr>
        <tr><th>简介：</th><td><%=item.LiveTelecast_Discription %></td></tr>
    </table>
    <div style="float:right;width:30%"><h4>在线</h4><ul id="onlineList"></ul></div>
    <h4>互动</h4>
    <ul id="chatList"></ul>
    <label for="chatText">发言</label> <input type="text" id="chatText" /> <input type="button" value="发送" onclick="say()" />
</form>
</body>
</html>
