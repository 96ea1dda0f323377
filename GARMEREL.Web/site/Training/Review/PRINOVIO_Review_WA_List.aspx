<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Review.PRINOVIO_Review_WA_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>作品属性</title>
<script type="text/javascript">
    function checkedId() { var b = document.getElementsByName("checkbox"); for (var i = 0; i < b.length; i++) if (b[i].checked) return b[i].value; return ""; }
    function add() { window.open("PRINOVIO_Review_WA_Form.aspx"); }
    function edit() { var k = checkedId(); if (k) window.open("PRINOVIO_Review_WA_Form.aspx?key=" + k); }
</script>
</head>
<body>
<form id="form1" runat="server" method="post">
    <a href="javascript:add()">添加</a> <a href="javascript:edit()">编辑</a>
    <uc:LoadButton ID="LoadButton1" runat="server" />
    <%= TableHtml %>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
