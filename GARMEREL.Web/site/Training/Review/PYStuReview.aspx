<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Review.PYStuReview" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>学生作品</title>
<script type="text/javascript">
    function checked_ids() { var a = [], b = document.getElementsByName("checkbox"); for (var i = 0; i < b.length; i++) if (b[i].checked) a.push(b[i].value.split("|")[0]); return a.join(","); }
    function send(url) { var x = new XMLHttpRequest(); x.open("GET", url, false); x.send(); location.reload(); }
    function shenhe() { send("StuReview_Add.ashx?action=sh&key=" + checked_ids()); }
    function jrjs() { send("PYStuReview.aspx?action=jrjs&pkey=" + checked_ids()); }
    function pingshen() { var b = document.getElementsByName("checkbox"); for (var i = 0; i < b.length; i++) if (b[i].checked) { var v = b[i].value.split("|"); window.open("PRINOVIO_Review_UE_Form.aspx?id=" + v[0] + "&tid=" + (v[1] || "")); return; } }
</script>
</head>
<body>
<form id="form1" runat="server" method="post">
    <input type="button" value="审核通过" onclick="shenhe()" /> <input type="button" value="评审" onclick="pingshen()" /> <input type="button" value="进入决赛" onclick="jrjs()" />
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <%= strhtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
