<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Frame.MainDefault" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>GARMEREL</title>
<style>.menupanel { display: none; } .menupanel.on { display: block; }</style></head>
<body>
<form id="form1" runat="server" method="post">
<div><b><%= RM.Common.DotNetBean.RequestSession.GetSessionUser() == null ? "" : HttpUtility.HtmlEncode(RM.Common.DotNetBean.RequestSession.GetSessionUser().UserName) %></b> |
 <a href="/Frame/MainMobile.aspx">手机版</a> | <a href="/Frame/MainPet.aspx">门户版</a> | <a href="/Mall/Mall_Index.aspx">商城</a> | <a href="/Frame/Login.aspx">退出</a></div>
<div id="htmlMenuSelect" runat="server"></div>
<table width="100%"><tr>
<td valign="top" width="220"><div id="htmlMenuPanel" runat="server"></div></td>
<td valign="top"><iframe name="main" id="main" src="about:blank" width="100%" height="640" frameborder="0"></iframe></td>
</tr></table>
</form>
<script>
function showMenu(id) {
  var ps = document.querySelectorAll('.menupanel');
  for (var i = 0; i < ps.length; i++) ps[i].className = ps[i].id == 'menu_' + id ? 'menupanel on' : 'menupanel';
}
(function () { var p = document.querySelector('.menupanel'); if (p) p.className = 'menupanel on'; })();
</script>
</body>
</html>
