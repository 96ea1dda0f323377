<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.RMBase.SysConfig.Zhuce" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>注册设置</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
<h3>注册信息</h3>
<table border="1" cellspacing="0">
<tr><th>激活状态</th><td id="jihuo"><%= jihuo %></td></tr>
<tr><th>版本类型</th><td><%= banben %></td></tr>
<tr><th>有效期</th><td><%= edate %></td></tr>
<tr><th>机器码</th><td id="jiexiema"><%= jiexiema %></td></tr>
<tr><th>程序版本</th><td><%= Version %> / 数据版本 <%= DataVersion %></td></tr>
<tr><th>注册文件</th><td><asp:FileUpload ID="FileUpload1" runat="server" /> <asp:Button ID="Button2" runat="server" /> <asp:Button ID="Button1" runat="server" OnClick="Button1_Click" /></td></tr>
</table>
<h3>网站信息</h3>
<table border="1" cellspacing="0">
<tr><th>网站名称</th><td><input type="text" id="web_name" runat="server" /></td></tr>
<tr><th>安装路径</th><td><input type="text" id="anzhuang_url" runat="server" readonly="readonly" /></td></tr>
<tr><th>网站 Logo</th><td><asp:FileUpload ID="FileUpload2" runat="server" /></td></tr>
<tr><td colspan="2"><asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" /></td></tr>
</table>
<h3>服务器信息</h3>
<table border="1" cellspacing="0">
<tr><th>操作系统</th><td><%= ServerOS %></td><th>CPU 数</th><td><%= CpuSum %></td></tr>
<tr><th>服务器名称</th><td><%= MachineName %></td><th>服务器 IP</th><td><%= ServerName %></td></tr>
<tr><th>网站目录</th><td><%= ServerPath %></td><th>.NET 版本</th><td><%= ServerNet %></td></tr>
<tr><th>服务器已运行(小时)</th><td><%= ServerStart %></td><th>进程启动时间</th><td><%= PrStart %></td></tr>
<tr><th>.NET 内存</th><td><%= AspNetN %></td><th>.NET CPU 占用(秒)</th><td><%= AspNetCpu %></td></tr>
<tr><th>Session 数</th><td><%= ServerSessions %></td><th>Application 数</th><td><%= ServerApp %></td></tr>
<tr><th>缓存数</th><td><%= ServerCache %></td><th>应用程序内存</th><td><%= ServerAppN %></td></tr>
<tr><th>FSO 组件</th><td><%= ServerFso %></td><th>脚本超时时间</th><td><%= ServerTimeOut %></td></tr>
<tr><th>页面执行时间(毫秒)</th><td colspan="3"><%= RunTime %></td></tr>
</table>
</form>
</body>
</html>
