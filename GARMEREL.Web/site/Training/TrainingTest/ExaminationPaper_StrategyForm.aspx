<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.TrainingTest.ExaminationPaper_StrategyForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>成绩策略</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <label for="IsShow">成绩策略</label> <select id="IsShow" runat="server"><option value="0">考后不显示成绩策略</option><option value="1">考后显示策略内容</option></select>
    <label for="Textarea1">策略内容</label> <textarea id="Textarea1" runat="server"></textarea>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" />
</form>
</body>
</html>
