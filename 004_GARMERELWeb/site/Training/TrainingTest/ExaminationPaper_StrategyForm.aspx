<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.TrainingTest.ExaminationPaper_StrategyForm" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title></title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <select id="IsShow" runat="server"><option value="0">考后不显示成绩策略</option><option value="1">考后显示策略内容</option></select>
    <textarea id="Textarea1" runat="server"></textarea>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="保存" />
</form>
</body>
</html>
