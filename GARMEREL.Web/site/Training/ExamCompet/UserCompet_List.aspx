<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.ExamCompet.UserCompet_List" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>竞赛报名</title></head>
<body>
<script type="text/javascript">
    // 列表里每行用 $("#id").load(url) 取已报名人数 (type=2) 和报名链接 (type=1)
    function $(sel) { return { load: function (url) { var x = new XMLHttpRequest(); x.open('GET', url); x.onload = function () { document.getElementById(sel.substring(1)).innerHTML = x.responseText; }; x.send(); } }; }
    // 报名: 打开竞赛报名表 (compet_Form, 附加信息 + 报名)
    function biaoming(id) { location.href = '/Training/ExamCompet/compet_Form.aspx?key=' + id; }
</script>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <%= TableHtml %>
    <script src="/Themes/Scripts/CreateContextJs.js" type="text/javascript"></script>
    <uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
