// 登录页共用的登录脚本 (Index.htm, Frame/mLogin.htm, Mall_Login.html, Login.htm, Slogin.htm, Member/Login.aspx).
// login(form): 把账号和密码发给 /Mall/MallLogin.ashx; 答 "3" 为登录成功, 然后转到 ?url= 或页面自己的 `var home`.
function login(f) {
  var x = new XMLHttpRequest();
  x.open('POST', '/Mall/MallLogin.ashx', true);
  x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
  x.onload = function () {
    var r = x.responseText.replace(/\s/g, '');
    if (r == '3') {
      var m = /[?&]url=([^&]*)/.exec(location.search);
      location.href = m ? decodeURIComponent(m[1]) : home;
    } else {
      document.getElementById('msg').innerHTML = '登录失败 (' + r + ')';
    }
  };
  x.send('action=login&user_Account=' + encodeURIComponent(f.user_Account.value) + '&userPwd=' + encodeURIComponent(f.userPwd.value));
  return false;
}
