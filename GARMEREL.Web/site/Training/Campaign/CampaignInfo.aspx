<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Campaign.CampaignInfo" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title><%= canpaign_model.Campaign_Name %></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <h3><%= canpaign_model.Campaign_Name %></h3>
    <table id="info" runat="server"><tr><td>时间</td><td><%= canpaign_model.Campaign_OpenTime %> ~ <%= canpaign_model.Campaign_EndTime %></td></tr></table>
    <table><tr id="address" runat="server"><td>地点</td><td><%= canpaign_model.Campaign_Address %></td></tr></table>
    <p title="<%= HttpUtility.HtmlAttributeEncode(canpaign_model.Campaign_Info + "") %>"><%= jianjie %></p>
    <a href="PeopleCheck.aspx?key=<%= HttpUtility.UrlEncode(Request["key"] ?? "") %>">签到</a>
</form>
</body>
</html>
