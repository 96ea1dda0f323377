<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Member.Login" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Member sign in</title></head>
<body>
<h2>Member sign in</h2>
<form id="form1" runat="server" method="post" onsubmit="return login(this)">
<p>Account <input type="text" name="user_Account" id="user_Account" /></p>
<p>Password <input type="password" name="userPwd" id="userPwd" /></p>
<p><button type="submit">Sign in</button> <span id="msg"></span></p>
</form>
<p><a href="/Member/Register.aspx">Register</a> | <a href="/Mall/Mall_Index.aspx">Mall</a></p>
<script>var home = '/Member/MemberCenter.aspx';</script>
<script src="/Template/default/login.js"></script>
</body>
</html>
