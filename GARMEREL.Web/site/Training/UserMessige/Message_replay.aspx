<%@ Page Language="C#" AutoEventWireup="true" ValidateRequest="false" EnableEventValidation="false" Inherits="GARMEREL.Web.Training.UserMessige.Message_replay" %>
<!DOCTYPE html>
<html>
<head id="Head1" runat="server"><meta charset="utf-8" /><title>回复留言</title></head>
<body>
<form id="form1" runat="server" method="post">
    <p><label for="Shares_AnswerContext">回复内容</label></p>
    <textarea id="Shares_AnswerContext" runat="server" rows="6" cols="60"></textarea>
    <asp:LinkButton ID="Save" runat="server" OnClick="Save_Click">回复</asp:LinkButton>
</form>
</body>
</html>
