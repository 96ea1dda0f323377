// Sign-in form script shared by the sign-in pages (Index.htm, Frame/mLogin.htm, Mall_Login.html, Login.htm, Slogin.htm, Member/Login.aspx).
// login(form): posts the account and password to /Mall/MallLogin.ashx; "3" = signed in, then goes to ?url= or the page's own `var home`.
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
      document.getElementById('msg').innerHTML = 'Sign in failed (' + r + ')';
    }
  };
  x.send('action=login&user_Account=' + encodeURIComponent(f.user_Account.value) + '&userPwd=' + encodeURIComponent(f.userPwd.value));
  return false;
}
