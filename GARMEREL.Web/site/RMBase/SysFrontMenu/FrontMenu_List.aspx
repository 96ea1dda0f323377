<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.RMBase.SysFrontMenu.FrontMenu_List" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>前台菜单</title><link href="/Themes/Styles/color.css" rel="stylesheet" /></head>
<body>
<form id="form1" runat="server" method="post">
<uc:LoadButton ID="LoadButton1" runat="server" />
<h3>栏目栏颜色</h3>
<p><label for="ColID">背景颜色</label> <input type="text" id="ColID" runat="server" /> <label for="FonID">字体颜色</label> <input type="text" id="FonID" runat="server" />
 <label><input type="checkbox" id="Res" runat="server" /> 恢复默认颜色</label>
 <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" /></p>
<h3>在校菜单</h3>
<table id="menutable" border="1" cellspacing="0">
<tr><th>菜单名称</th><th>图标</th><th>显示</th><th>类别</th><th>打开方式</th><th>排序</th><th>地址</th></tr>
<%= TableTree_Menu %>
</table>
<h3>学员菜单</h3>
<table id="stumenutable" border="1" cellspacing="0">
<tr><th>菜单名称</th><th>图标</th><th>显示</th><th>类别</th><th>打开方式</th><th>排序</th><th>地址</th></tr>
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
