<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.RMBase.SysConfig.Zhuce" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>System registration</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
<h3>Registration</h3>
<table border="1" cellspacing="0">
<tr><th>State</th><td id="jihuo"><%= jihuo %></td></tr>
<tr><th>Edition</th><td><%= banben %></td></tr>
<tr><th>Valid until</th><td><%= edate %></td></tr>
<tr><th>Machine code</th><td id="jiexiema"><%= jiexiema %></td></tr>
<tr><th>Version</th><td><%= Version %> / data <%= DataVersion %></td></tr>
<tr><th>Licence file</th><td><asp:FileUpload ID="FileUpload1" runat="server" /> <asp:Button ID="Button2" runat="server" /> <asp:Button ID="Button1" runat="server" OnClick="Button1_Click" /></td></tr>
</table>
<h3>Site</h3>
<table border="1" cellspacing="0">
<tr><th>Site name</th><td><input type="text" id="web_name" runat="server" /></td></tr>
<tr><th>Install path</th><td><input type="text" id="anzhuang_url" runat="server" readonly="readonly" /></td></tr>
<tr><th>Logo</th><td><asp:FileUpload ID="FileUpload2" runat="server" /></td></tr>
<tr><td colspan="2"><asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="Save" /></td></tr>
</table>
<h3>Server</h3>
<table border="1" cellspacing="0">
<tr><th>OS</th><td><%= ServerOS %></td><th>CPUs</th><td><%= CpuSum %></td></tr>
<tr><th>Machine</th><td><%= MachineName %></td><th>Server name</th><td><%= ServerName %></td></tr>
<tr><th>Path</th><td><%= ServerPath %></td><th>.NET</th><td><%= ServerNet %></td></tr>
<tr><th>Uptime (h)</th><td><%= ServerStart %></td><th>Process start</th><td><%= PrStart %></td></tr>
<tr><th>Memory</th><td><%= AspNetN %></td><th>CPU seconds</th><td><%= AspNetCpu %></td></tr>
<tr><th>Sessions</th><td><%= ServerSessions %></td><th>Application items</th><td><%= ServerApp %></td></tr>
<tr><th>Cache items</th><td><%= ServerCache %></td><th>App memory</th><td><%= ServerAppN %></td></tr>
<tr><th>FSO</th><td><%= ServerFso %></td><th>Script timeout</th><td><%= ServerTimeOut %></td></tr>
<tr><th>Page time (ms)</th><td colspan="3"><%= RunTime %></td></tr>
</table>
</form>
</body>
</html>
