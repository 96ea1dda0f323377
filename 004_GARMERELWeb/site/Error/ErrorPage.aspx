<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Error.ErrorPage" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>System error</title></head>
<body>
<form id="form1" runat="server" method="post">
<h3>System error</h3>
<p>The last error recorded by the application:</p>
<p style="color:red"><asp:Label ID="Label1" runat="server" /></p>
<p><a href="/Frame/MainDefault.aspx">Back</a></p>
</form>
</body>
</html>
