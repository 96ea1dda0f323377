<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.T1.StudentLogin" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>学员登录</title></head>
<body>
<h2>学员登录</h2>
<form id="form1" runat="server" method="post" onsubmit="return login(this)">
<p><label for="username">学号/账号</label> <input type="text" name="username" id="username" /></p>
<p><label for="pwd">密码</label> <input type="password" name="pwd" id="pwd" /></p>
<p><button type="submit">登录</button> <span id="msg"></span></p>
</form>
<script>
function login(f) {
  var x = new XMLHttpRequest();
  x.open('POST', '/T1/StudentLogin.aspx', true);
  x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
  x.onload = function () {
    var r = x.responseText.replace(/\s/g, '').substring(0, 1);
    if (r == '3') location.href = '/T1/index.aspx';
    else document.getElementById('msg').innerHTML = r == '4' ? '账号或密码错误' : '登录失败 (' + r + ')';
  };
  x.send('username=' + encodeURIComponent(f.username.value) + '&pwd=' + encodeURIComponent(f.pwd.value));
  return false;
}
</script>
</body>
</html>
