<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.UserStudents.UserStudent_Left" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>组织机构</title></head>
<body>
<form id="form1" runat="server" method="post">
<ul id="orgtree"><%= strHtml %></ul>
</form>
<script>
// 点击组织: 右侧学员列表按组织筛选 (组织编号加引号传给列表页, 'null' 为全部)
document.getElementById('orgtree').onclick = function (e) {
  var d = e.target; while (d && d.tagName != 'DIV' && d.tagName != 'LI') d = d.parentNode;
  if (!d) return;
  var s = d.getElementsByTagName('span')[0] || (d.parentNode && d.parentNode.getElementsByTagName('span')[0]);
  if (!s) return;
  var url = '/Training/UserStudents/UserStudent_List.aspx?Organization_ID=' + encodeURIComponent("'" + s.innerHTML + "'");
  if (window.parent && window.parent.frames['right']) window.parent.frames['right'].location.href = url; else location.href = url;
};
</script>
</body>
</html>
