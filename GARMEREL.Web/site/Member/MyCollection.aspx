<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Member.MyCollection" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>我的收藏</title></head>
<body>
<form id="form1" runat="server" method="post">
<h3>我的收藏</h3>
<ul id="colle"></ul>
<p><a href="/Member/MemberCenter.aspx">会员中心</a></p>
</form>
<script>
// 我收藏的信息 (圈子消息), 来自 /Training/UserMessige/GetMessige.ashx?action=colle
var x = new XMLHttpRequest();
x.open('GET', '/Training/UserMessige/GetMessige.ashx?action=colle&PageSize=20&PageIndex=1&uid=<%= HttpUtility.UrlEncode(userid) %>', true);
x.onload = function () {
  var d; try { d = JSON.parse(JSON.parse(x.responseText).data); } catch (e) { d = []; }
  var h = '';
  for (var i = 0; i < d.length; i++) h += '<li>' + (d[i].Messige_UserName || '') + ': ' + (d[i].Messige_Content || '') + '</li>';
  document.getElementById('colle').innerHTML = h || '<li>暂无收藏</li>';
};
x.send();
</script>
</body>
</html>
