<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.UserStudents.StudentStatus" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>学习状态</title></head>
<body>
<form id="form1" runat="server" method="post" action="StudentStatus.aspx?isok=ok">
<uc:LoadButton ID="LoadButton1" runat="server" />
<p><label for="StudentStatus_Start">从</label> <input type="text" name="StudentStatus_Start" id="StudentStatus_Start" value="<%= start.Length >= 10 ? start.Substring(0, 10) : start %>" />
 <label for="StudentStatus_End">到</label> <input type="text" name="StudentStatus_End" id="StudentStatus_End" value="<%= end.Length >= 10 ? end.Substring(0, 10) : end %>" />
 <button type="submit">查询</button>
 <a href="StudentStatus.aspx?isok=ok&amp;status=1">导出</a></p>
<table id="statustable" border="1" cellspacing="0">
<tr><th>用户名</th><th>学习时长</th><th>学分</th><th>最后登录时间</th><th>登录次数</th><th>角色</th><th>所属部门</th></tr>
<%= str %>
</table>
<uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
