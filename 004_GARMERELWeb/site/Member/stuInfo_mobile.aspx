<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Member.stuInfo_mobile" %>
<%@ Register TagPrefix="uc" TagName="mobile_foot" Src="~/UserControl/mobile_foot.ascx" %>
<%@ Register TagPrefix="uc" TagName="mobile_head" Src="~/UserControl/mobile_head.ascx" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>My info</title></head>
<body>
<form id="form1" runat="server" method="post">
<uc:mobile_head ID="Head1" runat="server" />
<div id="stuinfo">
<p><img src="<%= userimg %>" alt="" width="60" /> <b id="username"><%= username %></b></p>
<p>Organization: <%= UserOrganization %> | Roles: <%= UserRoles %> | Groups: <%= UserGroup %></p>
<p>Credits: <span id="credit"><%= credit %></span> | Level: <%= ParamNameup %> <%= ParamNamedown == "" ? "" : "(next: " + ParamNamedown + ", " + chafen + ")" %> | Rank: <%= myPlace %> / in organization: <%= OrganPlace %></p>
<p>Learning time: <%= huizong %> | Exams: <%= kaoNum %> | Pass rate: <%= tongguolv %></p>
<p>Balance: <%= FIN_AvailableMoney %> | Bills: <%= FIN_BillCount %></p>
<div><%= kaoshiStr %></div>
<div><%= tongji %></div>
</div>
<uc:mobile_foot ID="Foot1" runat="server" />
</form>
</body>
</html>
