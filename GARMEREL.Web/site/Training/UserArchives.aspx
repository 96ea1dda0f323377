<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.UserArchives" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>学员档案</title>
<script type="text/javascript">
    function getprogress(v) { document.write((v || 0) + "%"); }
</script>
</head>
<body>
<form method="get" action="UserArchives.aspx">
    <input type="hidden" name="id" value="<%= id %>" />
    开始 <input type="text" name="start" value="<%= start.Length > 10 ? start.Substring(0, 10) : start %>" /> 结束 <input type="text" name="end" value="<%= end.Length > 10 ? end.Substring(0, 10) : end %>" /> <input type="submit" value="查询" />
</form>
<form id="form1" runat="server" method="post">
    <div class="photo"><%= userimg %></div>
    <h2 id="username"><%= username %></h2>
    <p>部门: <%= UserOrganization.TrimEnd(',') %> 工作组: <%= UserGroup.TrimEnd(',') %> 角色: <%= UserRoles.TrimEnd(',') %></p>
    <p class="summary"><%= huizong %></p>
    <div class="records"><%= jilu %></div>
</form>
</body>
</html>
