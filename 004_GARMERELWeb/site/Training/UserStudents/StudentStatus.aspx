<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.UserStudents.StudentStatus" %>
<%@ Register TagPrefix="uc" TagName="LoadButton" Src="~/UserControl/LoadButton.ascx" %>
<%@ Register TagPrefix="uc" TagName="PageControl" Src="~/UserControl/PageControl.ascx" %>
<!DOCTYPE html>
<html>
<head><meta charset="utf-8" /><title>Learning status</title></head>
<body>
<form id="form1" runat="server" method="post" action="StudentStatus.aspx?isok=ok">
<uc:LoadButton ID="LoadButton1" runat="server" />
<p>From <input type="text" name="StudentStatus_Start" value="<%= start.Length >= 10 ? start.Substring(0, 10) : start %>" />
 to <input type="text" name="StudentStatus_End" value="<%= end.Length >= 10 ? end.Substring(0, 10) : end %>" />
 <button type="submit">Query</button>
 <a href="StudentStatus.aspx?isok=ok&amp;status=1">Export to Excel</a></p>
<table id="statustable" border="1" cellspacing="0">
<tr><th>Name</th><th>Learning time</th><th>Credit</th><th>Last login</th><th>Logins</th><th>Roles</th><th>Organizations</th></tr>
<%= str %>
</table>
<uc:PageControl ID="PageControl1" runat="server" />
</form>
</body>
</html>
