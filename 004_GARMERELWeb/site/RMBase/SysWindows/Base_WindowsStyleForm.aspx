<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.RMBase.SysWindows.Base_WindowsStyleForm" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Form designer</title></head>
<body>
<form id="form1" runat="server" method="get">
<h3>Form designer</h3>
<p>Form (WindowName) <input type="text" name="WindowName" value="<%= HttpUtility.HtmlAttributeEncode(WindowName) %>" />
 List (SqlCode) <input type="text" name="SqlCode" value="<%= HttpUtility.HtmlAttributeEncode(SqlCode) %>" /> <button type="submit">Open</button></p>
</form>
<p id="msg" style="color:red"><%= HttpUtility.HtmlEncode(Message) %></p>
<% if (WindowName != "") { %>
<h4>Fields of form <%= HttpUtility.HtmlEncode(WindowName) %> (Base_WindowsStyle)</h4>
<table id="fields" border="1" cellspacing="0">
<tr><th>Sort</th><th>Column</th><th>Title</th><th>Type</th><th>Value / options</th><th>Users</th><th>Required</th><th>In list</th><th></th></tr>
<%= FieldRows %>
</table>
<form method="post">
<input type="hidden" name="action" value="savefield" />
<p>Column <input type="text" name="wName" /> Title <input type="text" name="WText" />
 Type <select name="WType"><option>string</option><option>int</option><option>datetime</option><option>下拉菜单</option><option>外键</option><option>外键多选</option></select>
 Sort <input type="text" name="WSort" value="0" size="3" /></p>
<p>Value / options (a|b, or SQL for 外键) <input type="text" name="WValue" size="40" /> Users (e.g. &lt;1001&gt;) <input type="text" name="WUser" />
 Style <input type="text" name="WStyle" /></p>
<p><label><input type="checkbox" name="WRequired" value="0" /> Required</label> <label><input type="checkbox" name="WDisable" value="1" /> Read only</label>
 <label><input type="checkbox" name="WDisplay" value="1" /> Show in list</label> <button type="submit">Add field</button></p>
</form>
<% } %>
<% if (SqlCode != "") { %>
<h4>List <%= HttpUtility.HtmlEncode(SqlCode) %> (Base_WindowsSQL)</h4>
<form method="post">
<input type="hidden" name="action" value="savelist" />
<p>Name <input type="text" name="SqlName" value="<%= L("SqlName") %>" /> Table <input type="text" name="TitleName" value="<%= L("TitleName") %>" />
 Key column <input type="text" name="TitleKey" value="<%= L("TitleKey") %>" /></p>
<p>Count SQL (@SqlWhere)<br /><textarea name="CountSql" rows="2" cols="100"><%= L("CountSql") %></textarea></p>
<p>Page SQL ([KEY], @SqlWhere, @PageIndex, @PageSize; empty = built from the form's fields)<br /><textarea name="ContentSql" rows="5" cols="100"><%= L("ContentSql") %></textarea></p>
<p><button type="submit">Save list</button></p>
</form>
<% } %>
</body>
</html>
