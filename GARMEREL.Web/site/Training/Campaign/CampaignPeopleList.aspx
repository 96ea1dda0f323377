<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Campaign.CampaignPeopleList" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>活动人员</title>
<script type="text/javascript">
    var ckey = "<%= ckey %>";
    function checkedId() { var b = document.getElementsByName("checkbox"); for (var i = 0; i < b.length; i++) if (b[i].checked) return b[i].value; return ""; }
    function edit() { var k = checkedId(); if (k) window.open("CampaignPeopleForm.aspx?id=" + ckey + "&key=" + k); }
</script>
</head>
<body>
<form id="form1" runat="server" method="post">
    <a target="_blank" href="CampaignPeopleForm.aspx?id=<%= ckey %>">添加人员</a>
    <a href="javascript:edit()">编辑</a>
    <a target="_blank" href="InportCampaignPeople.aspx?id=<%= ckey %>">导入人员</a>
    <a href="DownExcel.ashx">下载导入模板</a>
    <a target="_blank" href="PeopleCheck.aspx?key=<%= ckey %>">签到</a>
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <%= TableHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
