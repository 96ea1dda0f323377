<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Member.Member_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>会员</title></head>
<body>
<form id="form1" runat="server" method="post">
<uc:LoadButton ID="LoadButton1" runat="server" />
<p><a href="Member_From.aspx">新增会员</a> | <a href="javascript:void(0)" onclick="edit()">编辑选中的会员</a></p>
<div id="wintable"><%= wintable %></div>
<uc:PageControl ID="PageControl1" runat="server" />
</form>
<script>
function edit() {
  var c = document.querySelector('input[name=checkbox]:checked');
  if (c) location.href = 'Member_From.aspx?Member_ID=' + encodeURIComponent(c.value);
}
</script>
</body>
</html>
