<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Error.ErrorPage" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>系统错误</title></head>
<body>
<form id="form1" runat="server" method="post">
<h3>系统错误</h3>
<p>程序最近记下的错误:</p>
<p style="color:red"><asp:Label ID="Label1" runat="server" /></p>
<p><a href="/Frame/MainDefault.aspx">返回</a></p>
</form>
</body>
</html>
