<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.GrowthPlan_Manager" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>成长计划</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <iframe id="growthMenu" src="/Training/GrowthPlan.aspx" style="width:20%;height:600px;float:left" frameborder="0"></iframe>
    <iframe id="growthList" name="growthList" src="about:blank" style="width:78%;height:600px;float:left" frameborder="0"></iframe>
</form>
</body>
</html>
