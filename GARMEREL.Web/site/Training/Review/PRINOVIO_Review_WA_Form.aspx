<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.Review.PRINOVIO_Review_WA_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>作品属性</title></head>
<body>
<form id="form1" runat="server" method="post">
    名称 <input type="text" id="RWorksAttribute_name" runat="server" />
    大小 <input type="text" id="RWorksAttribute_size" runat="server" />
    格式 <input type="text" id="RWorksAttribute_format" runat="server" />
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click">保存</asp:LinkButton>
    <script type="text/javascript"><%= moreScript %></script>
</form>
</body>
</html>
