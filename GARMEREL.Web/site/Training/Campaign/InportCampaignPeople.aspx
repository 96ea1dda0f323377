<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Campaign.InportCampaignPeople" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>导入活动人员</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <p>Excel 文件 (列: 手机号, 姓名, 性别) <input type="file" id="file" runat="server" /></p>
    <p><asp:LinkButton ID="Save" runat="server" OnClick="Save_Click" Text="导入" /></p>
    <% if (fl == 1) { %><p>有数据未导入, 错误清单已下载</p><% } %>
</form>
</body>
</html>
