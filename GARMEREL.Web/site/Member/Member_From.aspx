<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Member.Member_From" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>会员</title><script src="/Themes/Scripts/CheckDataValid.js"></script></head>
<body>
<form id="form1" runat="server" method="post">
<uc:LoadButton ID="LoadButton1" runat="server" />
</form>
<!-- 表单字段由 Base_WindowsStyle (表单 Member_Main) 定义 -->
<form id="memberform" method="post" action="Member_From.aspx" onsubmit="return CheckDataValid('memberform')">
<%= myform %>
<p><button type="submit">保存</button> <a href="Member_List.aspx">返回列表</a></p>
</form>
<script>
if (!window.$) window.$ = function (s) { var e = document.querySelector(s); return { val: function (v) { if (e) e.value = v; } }; };
// 编辑: 按加密的查询从 /Ajax/GetForm.ashx 取出字段值并填入表单
function GetInput(w) {
  var x = new XMLHttpRequest();
  x.open('GET', '/Ajax/GetForm.ashx?w=' + encodeURIComponent(w), true);
  x.onload = function () { eval(x.responseText); };
  x.send();
}
<%= formajax %>
</script>
</body>
</html>
