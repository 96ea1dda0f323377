<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Courseware.Courseware_Script" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>课件脚本</title>
<script src="/Template/default/tpl.js"></script><script src="/Training/Learn/learn.js"></script></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <ul id="parts"><%=CdTitle %></ul>
    <video id="video" controls="controls" style="width:60%"></video>
    <div><a id="addScript" href="javascript:void(0)" onclick="AddScript()">添加脚本</a></div>
    <table id="scripts"></table>
<script>
    var csKey = '<%=csKey %>', partId = '';
    <%=getflashvars %>
    // 选一节: 播放它, 列出它的脚本 (教案/知识点)
    function OnButton(id, fv) { partId = id; play(fv.f, id); loadHtml('scripts', '/Training/Courseware/Courseware_GetScript.ashx?id=' + id); }
    function AddScript() {
        if (!partId) return;
        var v = document.getElementById('video'), t = v && v.currentTime ? Math.floor(v.currentTime) : 0;
        window.open('/Training/Courseware/Courseware_Script_Form.aspx?cskey=' + csKey + '&cs_ID=' + partId + '&t=' + t);
    }
</script>
</form>
</body>
</html>
