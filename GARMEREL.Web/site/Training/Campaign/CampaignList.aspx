<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Campaign.CampaignList" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>活动</title>
<script type="text/javascript">
    // 删除选中的活动 (连同其人员)
    function del() {
        var b = document.getElementsByName("checkbox");
        for (var i = 0; i < b.length; i++) if (b[i].checked && confirm("删除该活动?")) {
            var x = new XMLHttpRequest(); x.open("POST", "/Ajax/Campaign_Del.ashx", false);
            x.setRequestHeader("Content-Type", "application/x-www-form-urlencoded");
            x.send("action=Delete&tableName=PRINOVIO_Campaign&pkName=Campaign_Id&pkVal=" + encodeURIComponent(b[i].value));
        }
        location.reload();
    }
    function people() { var b = document.querySelector('input[name=checkbox]:checked'); if (!b) { alert('请先选择一行'); return; } location.href = '/Training/Campaign/CampaignPeopleList.aspx?key=' + encodeURIComponent(b.value); }
</script>
</head>
<body>
<form id="form1" runat="server" method="post">
    <input type="button" value="删除" onclick="del()" />
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <%= TableHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
