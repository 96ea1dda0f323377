<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.T1.StudentLogin" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Student sign in</title></head>
<body>
<h2>Student sign in</h2>
<form id="form1" runat="server" method="post" onsubmit="return login(this)">
<p>Student ID / account <input type="text" name="username" id="username" /></p>
<p>Password <input type="password" name="pwd" id="pwd" /></p>
<p><button type="submit">Sign in</button> <span id="msg"></span></p>
</form>
<script>
function login(f) {
  var x = new XMLHttpRequest();
  x.open('POST', '/T1/StudentLogin.aspx', true);
  x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
  x.onload = function () {
    var r = x.responseText.replace(/\s/g, '').substring(0, 1);
    if (r == '3') location.href = '/T1/index.aspx';
    else document.getElementById('msg').innerHTML = 'Sign in failed (' + r + ')';
  };
  x.send('username=' + encodeURIComponent(f.username.value) + '&pwd=' + encodeURIComponent(f.pwd.value));
  return false;
}
</script>
</body>
</html>
