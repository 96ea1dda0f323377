<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.LiveTelecast.Live_Recorded" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>直播录像</title>
<script type="text/javascript">
    // 主讲的录像 (Recorded_type=1) 放在主画面, 学员的录像 (Recorded_type=0) 放在各自的列表项里
    function player(fv, id) {
        var v = document.createElement("video");
        v.id = "rec_" + id; v.src = fv.f; v.controls = true; v.style.maxWidth = "100%";
        return v;
    }
    function OnButton(fv, id) { document.getElementById("mainVideo").appendChild(player(fv, id)); }
    function OnButton2(fv, id) { var li = document.getElementById("liid" + id); if (li) li.appendChild(player(fv, id)); }
    window.onload = function () { <%=varstring %> <%=javascriptStr %> };
</script>
</head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h2><%=item.LiveTelecast_Name %></h2>
    <p><%=item.LiveTelecast_Teacher %> <%=item.LiveTelecast_StartDate %></p>
    <div id="mainVideo"></div>
    <ul id="stuVideos"><%=html2 %></ul>
</form>
</body>
</html>
