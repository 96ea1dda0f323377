<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.CreditRanking.Ranking_Form" %>
<!DOCTYPE html>
<html>
<head runat="server"><meta charset="utf-8" /><title>星级</title></head>
<body>
<form id="form1" runat="server" method="post" enctype="multipart/form-data">
    <input type="hidden" name="key" value="<%= _key %>" />
    星级 <input type="text" id="ParamName" runat="server" /> 所需积分 <input type="text" id="ParamValue" runat="server" />
    图标 <asp:FileUpload ID="FileUpload1" runat="server" /><% if (photopath != "") { %><img src="<%= photopath %>" height="24" alt="" /><% } %>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click">保存</asp:LinkButton>
</form>
</body>
</html>
