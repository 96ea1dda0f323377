<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.RMBase.SysOrg.StuPrint" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>学员信息表</title>
<style>table { border-collapse: collapse; width: 100%; } td { border: 1px solid #000; padding: 4px; } .b { font-weight: bold; }</style></head>
<body>
<form id="form1" runat="server" method="post">
<h2 style="text-align:center">学员信息表</h2>
<table id="stuprint"><%= TableHtml %></table>
<p><a href="javascript:window.print()">打印</a></p>
</form>
</body>
</html>
