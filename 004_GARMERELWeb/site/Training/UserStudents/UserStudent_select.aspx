<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.UserStudents.UserStudent_select" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>Query students</title></head>
<body>
<form id="form1" runat="server" method="post">
<uc:LoadButton ID="LoadButton1" runat="server" />
</form>
<!-- 查询条件以 GET 提交给本页, 本页组成查询 json, 再由 User_serlect.ashx 查出学员 -->
<form id="query" method="get" action="UserStudent_select.aspx">
<p>Student No <input type="text" name="User_Code" /> Account <input type="text" name="User_Account" /> Name <input type="text" name="User_Name" />
 Sex <select name="User_Sex"><option value="-1">--</option><option value="1">男</option><option value="0">女</option></select>
 State <select name="deletemark"><option value="-1">--</option><option value="1">enabled</option><option value="2">pending</option></select></p>
<p>Email <input type="text" name="Email" /> Phone <input type="text" name="Phone" /> Title <input type="text" name="Title" />
 Organization id <input type="text" id="org" /> <input type="hidden" name="checkbox_value" id="checkbox_value" />
 <button type="submit" onclick="var o=document.getElementById('org').value;document.getElementById('checkbox_value').value=o?o+'|所属部门':'';">Query</button></p>
</form>
<div id="result"></div>
<script>
var json = '<%= json.Replace("\\", "\\\\").Replace("'", "\\'") %>';
if (json) {
  var x = new XMLHttpRequest();
  x.open('POST', '/Training/UserStudents/User_serlect.ashx', true);
  x.setRequestHeader('Content-Type', 'application/x-www-form-urlencoded');
  x.onload = function () {
    var r; try { r = JSON.parse(x.responseText); } catch (e) { r = null; }
    if (!r || !r.Item1) { document.getElementById('result').innerHTML = 'No students found'; return; }
    var rows = JSON.parse(r.Item1), extra = JSON.parse(r.Item2);
    var cols = ['User_Code', 'User_Account', 'User_Name', 'Email', 'Phone'].concat(extra);
    var h = '<table border="1" cellspacing="0"><tr>';
    for (var i = 0; i < cols.length; i++) h += '<th>' + cols[i] + '</th>';
    h += '</tr>';
    for (var j = 0; j < rows.length; j++) { h += '<tr>'; for (var i = 0; i < cols.length; i++) h += '<td>' + (rows[j][cols[i]] == null ? '' : rows[j][cols[i]]) + '</td>'; h += '</tr>'; }
    document.getElementById('result').innerHTML = h + '</table>';
  };
  x.send('json=' + encodeURIComponent(json));
}
</script>
</body>
</html>
