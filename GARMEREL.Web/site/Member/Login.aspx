<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Member.Login" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>会员登录</title></head>
<body>
<h2>会员登录</h2>
<form id="form1" runat="server" method="post" onsubmit="return login(this)">
<p><label for="user_Account">账号</label> <input type="text" name="user_Account" id="user_Account" /></p>
<p><label for="userPwd">密码</label> <input type="password" name="userPwd" id="userPwd" /></p>
<p><button type="submit">登录</button> <span id="msg"></span></p>
</form>
<p><a href="/Member/Register.aspx">注册</a> | <a href="/Mall/Mall_Index.aspx">商城</a></p>
<script>var home = '/Member/MemberCenter.aspx';</script>
<script src="/Template/default/login.js"></script>
</body>
</html>
