<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.UserCE.UserRightExam" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>考试权限</title>
<script type="text/javascript">
    var userkey = "<%= userkey %>";
    // 勾上已有权限的试卷 (status 1 = 考试)
    window.onload = function () {
        var x = new XMLHttpRequest(); x.open("GET", "GetUserCE.ashx?status=1&key=" + encodeURIComponent(userkey), false); x.send();
        var have = {}; try { var l = JSON.parse(x.responseText); for (var i = 0; i < l.length; i++) have[l[i].CEId] = 1; } catch (e) { }
        var b = document.getElementsByName("checkbox"); for (var j = 0; j < b.length; j++) if (have[b[j].value]) b[j].checked = true;
    };
    function save() {
        var a = [], b = document.getElementsByName("checkbox"); for (var i = 0; i < b.length; i++) if (b[i].checked) a.push(b[i].value);
        var x = new XMLHttpRequest(); x.open("GET", "AddUserCE.ashx?status=1&userkey=" + encodeURIComponent(userkey) + "&key=" + encodeURIComponent(a.join(",")), false); x.send();
        alert(x.responseText == "1" ? "操作成功" : "操作失败");
    }
</script>
</head>
<body>
<form id="form1" runat="server" method="post">
    <a href="UserRightCE_Form.aspx?key=<%= HttpUtility.UrlEncode(userkey) %>">课程权限</a> | 考试权限
    <input type="button" value="保存" onclick="save()" />
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <%= TableHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
