<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.QuesNaire.QuestionnaireSys" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>我的问卷</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <%= TableHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
<script type="text/javascript">
    // 表头的 "全选": 勾选或取消列表各行的复选框
    function CheckAllLine() { var b = document.getElementsByName('checkbox'), on = b.length > 0 && !b[0].checked; for (var i = 0; i < b.length; i++) b[i].checked = on; }
</script>
</body>
</html>
