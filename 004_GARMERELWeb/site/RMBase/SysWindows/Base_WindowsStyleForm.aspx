<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.RMBase.SysWindows.Base_WindowsStyleForm" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>表单设计</title></head>
<body>
<form id="form1" runat="server" method="get">
<h3>表单设计</h3>
<p><label>表单名称 (WindowName) <input type="text" name="WindowName" value="<%= HttpUtility.HtmlAttributeEncode(WindowName) %>" /></label>
 <label>列表名称 (SqlCode) <input type="text" name="SqlCode" value="<%= HttpUtility.HtmlAttributeEncode(SqlCode) %>" /></label> <button type="submit">打开</button></p>
</form>
<p id="msg" style="color:red"><%= HttpUtility.HtmlEncode(Message) %></p>
<% if (WindowName != "") { %>
<h4>表单 <%= HttpUtility.HtmlEncode(WindowName) %> 的字段 (Base_WindowsStyle)</h4>
<table id="fields" border="1" cellspacing="0">
<tr><th>排序</th><th>字段名</th><th>标题</th><th>类型</th><th>默认值/选项</th><th>用户标记</th><th>必填</th><th>列表显示</th><th>操作</th></tr>
<%= FieldRows %>
</table>
<form method="post">
<input type="hidden" name="action" value="savefield" />
<p><label>字段名 (列名) <input type="text" name="wName" /></label> <label>标题 <input type="text" name="WText" /></label>
 <label>类型 <select name="WType"><option>string</option><option>int</option><option>datetime</option><option>下拉菜单</option><option>外键</option><option>外键多选</option></select></label>
 <label>排序 <input type="text" name="WSort" value="0" size="3" /></label></p>
<p><label>默认值/选项 (下拉菜单写 a|b, 外键写 SQL) <input type="text" name="WValue" size="40" /></label> <label>用户标记 (如 &lt;1001&gt;) <input type="text" name="WUser" /></label>
 <label>样式 <input type="text" name="WStyle" /></label></p>
<p><label><input type="checkbox" name="WRequired" value="0" /> 必填</label> <label><input type="checkbox" name="WDisable" value="1" /> 只读</label>
 <label><input type="checkbox" name="WDisplay" value="1" /> 列表显示</label> <button type="submit">保存字段</button></p>
</form>
<% } %>
<% if (SqlCode != "") { %>
<h4>列表 <%= HttpUtility.HtmlEncode(SqlCode) %> (Base_WindowsSQL)</h4>
<form method="post">
<input type="hidden" name="action" value="savelist" />
<p><label>名称 <input type="text" name="SqlName" value="<%= L("SqlName") %>" /></label> <label>表名 <input type="text" name="TitleName" value="<%= L("TitleName") %>" /></label>
 <label>主键列 <input type="text" name="TitleKey" value="<%= L("TitleKey") %>" /></label></p>
<p><label>计数 SQL (条件写 @SqlWhere)<br /><textarea name="CountSql" rows="2" cols="100"><%= L("CountSql") %></textarea></label></p>
<p><label>一页数据 SQL (主键列别名 [KEY], 条件 @SqlWhere, 分页 @PageIndex/@PageSize; 留空时按表单字段生成)<br /><textarea name="ContentSql" rows="5" cols="100"><%= L("ContentSql") %></textarea></label></p>
<p><button type="submit">保存列表</button></p>
</form>
<% } %>
</body>
</html>
