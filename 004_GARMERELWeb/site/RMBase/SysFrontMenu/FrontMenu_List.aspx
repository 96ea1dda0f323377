<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.RMBase.SysFrontMenu.FrontMenu_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Front menu</title><link href="/Themes/Styles/color.css" rel="stylesheet" /></head>
<body>
<form id="form1" runat="server" method="post">
<uc:LoadButton ID="LoadButton1" runat="server" />
<h3>Navigation bar colours</h3>
<p>Background <input type="text" id="ColID" runat="server" /> Font <input type="text" id="FonID" runat="server" />
 <label><input type="checkbox" id="Res" runat="server" /> Restore defaults</label>
 <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="Save" /></p>
<h3>Offline training menu</h3>
<table id="menutable" border="1" cellspacing="0">
<tr><th>Name</th><th>Icon</th><th>Shown</th><th>Level</th><th>Target</th><th>Sort</th><th>URL</th></tr>
<%= TableTree_Menu %>
</table>
<h3>Student menu</h3>
<table id="stumenutable" border="1" cellspacing="0">
<tr><th>Name</th><th>Icon</th><th>Shown</th><th>Level</th><th>Target</th><th>Sort</th><th>URL</th></tr>
<%= TableTree_StuMenu %>
</table>
</form>
<script>
// 切换前台菜单是否显示
function EditShow(a, menuid, flag) {
  var x = new XMLHttpRequest();
  x.open('POST', '/RMBase/SysFrontMenu/FrontMenu_List1.ashx', true);
  x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
  x.onload = function () { if (parseInt(x.responseText, 10) > 0) location.reload(); };
  x.send('action=IsShow&menu_id=' + encodeURIComponent(menuid) + '&flag=' + flag);
}
</script>
</body>
</html>
