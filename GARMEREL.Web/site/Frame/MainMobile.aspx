<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Frame.MainMobile" %>
<%@ Register TagPrefix="uc" TagName="mobile_foot" Src="~/UserControl/mobile_foot.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><meta name="viewport" content="width=device-width" /><title>GARMEREL</title></head>
<body>
<form id="form1" runat="server" method="post">
<div><b><%= RM.Common.DotNetBean.RequestSession.GetSessionUser() == null ? "" : HttpUtility.HtmlEncode(RM.Common.DotNetBean.RequestSession.GetSessionUser().UserName) %></b> |
 <a href="/Frame/MainDefault.aspx">电脑版</a> | <a href="/Mall/Mall_HeadLoginStatus.ashx?id=1">退出</a></div>
<div id="menu"></div>
<uc:mobile_foot ID="Foot1" runat="server" />
</form>
<script>
// 手机主页: 菜单来自 /Mall/MallLogin.ashx?action=Menu (登录用户有权限的主框架菜单), 点击在本窗口打开
var x = new XMLHttpRequest();
x.open('GET', '/Mall/MallLogin.ashx?action=Menu', true);
x.onload = function () {
  var d; try { d = JSON.parse(x.responseText).MENU || []; } catch (e) { d = []; }
  var ids = {};
  for (var i = 0; i < d.length; i++) ids[d[i].Menu_Id] = 1;
  function sub(p) {
    var s = '';
    for (var i = 0; i < d.length; i++) {
      var m = d[i];
      if (m.Menu_Type == 3) continue;
      if ((p == null && !ids[m.ParentId]) || (p != null && m.ParentId == p)) {
        s += '<li>' + (m.NavigateUrl ? '<a href="' + m.NavigateUrl + '">' + m.Menu_Name + '</a>' : m.Menu_Name) + sub(m.Menu_Id) + '</li>';
      }
    }
    return s ? '<ul>' + s + '</ul>' : '';
  }
  document.getElementById('menu').innerHTML = sub(null);
};
x.send();
</script>
</body>
</html>
