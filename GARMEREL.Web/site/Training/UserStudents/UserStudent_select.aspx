<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.UserStudents.UserStudent_select" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>查询学员</title></head>
<body>
<form id="form1" runat="server" method="post">
<uc:LoadButton ID="LoadButton1" runat="server" />
</form>
<!-- 查询条件以 GET 提交给本页, 本页组成查询 json, 再由 User_serlect.ashx 查出学员 -->
<form id="query" method="get" action="UserStudent_select.aspx">
<p><label for="User_Code">学号</label> <input type="text" name="User_Code" id="User_Code" /> <label for="User_Account">账号</label> <input type="text" name="User_Account" id="User_Account" /> <label for="User_Name">姓名</label> <input type="text" name="User_Name" id="User_Name" />
 <label for="User_Sex">性别</label> <select name="User_Sex" id="User_Sex"><option value="-1">全部</option><option value="1">男</option><option value="0">女</option></select>
 <label for="deletemark">状态</label> <select name="deletemark" id="deletemark"><option value="-1">全部</option><option value="1">正常</option><option value="2">待审核</option></select></p>
<p><label for="Email">邮箱</label> <input type="text" name="Email" id="Email" /> <label for="Phone">电话</label> <input type="text" name="Phone" id="Phone" /> <label for="Title">职务</label> <input type="text" name="Title" id="Title" />
 <label for="txtProvince">省</label> <input type="text" name="txtProvince" id="txtProvince" /> <label for="txtCity">市</label> <input type="text" name="txtCity" id="txtCity" /> <label for="txtArea">区</label> <input type="text" name="txtArea" id="txtArea" /></p>
<p><label for="org">部门编号</label> <input type="text" id="org" /> <input type="hidden" name="checkbox_value" id="checkbox_value" />
 <button type="submit" onclick="var o=document.getElementById('org').value;document.getElementById('checkbox_value').value=o?o+'|所属部门':'';">查询</button></p>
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
    if (!r || !r.Item1) { document.getElementById('result').innerHTML = '暂无数据'; return; }
    var rows = JSON.parse(r.Item1), extra = JSON.parse(r.Item2);
    var cols = ['User_Code', 'User_Account', 'User_Name', 'Email', 'Phone'].concat(extra), heads = { User_Code: '学号', User_Account: '账号', User_Name: '姓名', Email: '邮箱', Phone: '电话' };
    var h = '<table border="1" cellspacing="0"><tr>';
    for (var i = 0; i < cols.length; i++) h += '<th>' + (heads[cols[i]] || cols[i]) + '</th>';
    h += '</tr>';
    for (var j = 0; j < rows.length; j++) { h += '<tr>'; for (var i = 0; i < cols.length; i++) h += '<td>' + (rows[j][cols[i]] == null ? '' : rows[j][cols[i]]) + '</td>'; h += '</tr>'; }
    document.getElementById('result').innerHTML = h + '</table>';
  };
  x.send('json=' + encodeURIComponent(json));
}
</script>
</body>
</html>
